/*
 * When gathered, runs the base loot step, adds price as gold, then removes itself.
 */
using UnityEngine;
[System.Serializable]
public class GoldLoot : LootController
{
    public int price;

    public override void gathered(){
        base.gathered();
        GameGlobals.addGold(price);
        destroy();
    }
    public override void  Main (){}
}
