/*
 * Draws a two-layer health bar attached to a client object through a shared linked sprite manager.
 * A dark outer sprite is created hidden in the constructor, and a coloured inner sprite is rebuilt
 * on every health update. The background becomes visible only on the first updateHealth call, so
 * the bar stays invisible until health is first reported. cleanup removes both sprites.
 */
using UnityEngine;
[System.Serializable]
public class HealthBar
{
    /// <summary>
    /// Texture positions sampled by the sprites; each sprite is added with a 1 by 1 pixel area,
    /// which is stretched to its world size.
    /// </summary>
    private static Vector2 BLACK_PIXEL_COORD = new Vector2(50, 136);
    private static Vector2 GREEN_PIXEL_COORD = new Vector2(105, 146);
    private static Vector2 RED_PIXEL_COORD = new Vector2(154, 311);
    /// <summary>
    /// An outer size of 21 by 4 around an inner size of 19 by 2 leaves a one-unit border on each
    /// side.
    /// </summary>
    private static Vector2 HEALTH_BAR_OUTER_SIZE = new Vector2(21f, 4f);
    private static Vector2 HEALTH_BAR_INNER_SIZE = new Vector2(19f, 2f);
    private static SpriteManagerName SPRITE_MANAGER = SpriteManagerName.MISC_OVER_CHARACTER;

    private GameObject client;
    private Vector2 offset = Vector2.zero;
    private float initialHealth;
    private LinkedSpriteManager spriteManager;
    private Sprite healthBarBackSprite;
    private Sprite healthBarForwSprite;
    private Vector2 healthColor = RED_PIXEL_COORD;

    public HealthBar(GameObject client, Vector2 offset, float initialHealth, bool isEnemy){
        // A null client only logs and returns, so no sprites are created.
        if(!client){
            Debug.Log("Client mustn't be null.");
            return;
        }
        this.client = client;
        this.offset = offset;
        this.initialHealth = initialHealth;
        GameObject spriteManagerObj = SpriteManagersController.getSMObj(SPRITE_MANAGER);
        spriteManager = (LinkedSpriteManager) spriteManagerObj.GetComponent(typeof (LinkedSpriteManager));
        healthBarBackSprite = spriteManager.AddSprite
        (
            client,
            HEALTH_BAR_OUTER_SIZE.x,
            HEALTH_BAR_OUTER_SIZE.y,
            (int) BLACK_PIXEL_COORD.x,
            (int) BLACK_PIXEL_COORD.y,
            1,
            1,
            false,
            offset
        );
        spriteManager.HideSprite(healthBarBackSprite);
        // Enemies get the red fill and everyone else gets the green one.
        healthColor = isEnemy ? RED_PIXEL_COORD : GREEN_PIXEL_COORD;
    }

    public virtual void updateHealth(float health){
        // Width scales with the health fraction but stays at least 1 while health is above zero.
        // For example, 30 of 100 gives 0.3 * 19 = 5.7, 2 of 100 gives 0.38, which is raised to 1,
        // and 0 or less gives 0.
        float healthLength = MathUtils.realLsEq(health, 0) ? 0 : MathUtils.realMax(health/initialHealth * HEALTH_BAR_INNER_SIZE.x, 1f);
        // The inner sprite is recreated rather than resized. A later call removes the old one,
        // while the first call shows the hidden background instead.
        if(null != healthBarForwSprite) spriteManager.RemoveSprite(healthBarForwSprite);
        else spriteManager.ShowSprite(healthBarBackSprite);
        healthBarForwSprite = spriteManager.AddSprite
        (
            client,
            healthLength,//x size
            HEALTH_BAR_INNER_SIZE.y,//y size
            (int) healthColor.x,//pixel coord
            (int) healthColor.y,//pixel coord
            1,
            1,
            false,
            offset
        );
        // Keeps the freshly added coloured bar drawn over the background.
        spriteManager.MoveInfrontOf(healthBarForwSprite, healthBarBackSprite);
    }
    public virtual void cleanup(){
        spriteManager.RemoveSprite(healthBarBackSprite);
        if(null != healthBarForwSprite) spriteManager.RemoveSprite(healthBarForwSprite);
    }
    /// <summary>
    /// Redraws only if the bar has already been shown, so a bar that is not yet visible stays
    /// hidden.
    /// </summary>
    public virtual void updateInitialHealth(float initialHealth, float health){
        this.initialHealth = initialHealth;
        if(null != healthBarForwSprite)
            updateHealth(health);
    }
    public virtual void  Main (){}
}
