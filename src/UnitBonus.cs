/// <summary>
/// Flat health and damage added to a unit's base values by applyBonusFromFlag.
/// </summary>
[System.Serializable]
public class UnitBonus{
	
	public int health;
	public int damage;
	
}
