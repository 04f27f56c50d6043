/*
 * Base for clickable loot. On start it draws its sprite, plays the idle animation and schedules
 * its own removal after timeToLive seconds. A click cancels that removal, plays the collected
 * animation and passes the object to the camp's aquilifer. After that, clicked reports true so the
 * loot is not clicked twice. gathered counts the collection and adds the base experience, and the
 * gold and experience subclasses extend it and then call destroy.
 */
using UnityEngine;

[System.Serializable]
public class LootController : Clickable
{
	public float timeToLive = 3;
    public SpriteInfo spriteInfo;
    public SpriteAnimation lootAnimation;
    public SpriteAnimation lootCollectedAnimation;

    private static int LOOT_GATHER_EXP;

    private bool lootClicked;
    private Edge edge;

    private LinkedSpriteManager spriteManager;
    private Sprite sprite;

    private UVAnimation lootAnim = new UVAnimation();
    private UVAnimation lootCollectedAnim = new UVAnimation();

	public virtual void Start() {
        setPriority(LOOT_PRIOR);
        spriteInfo.prepare();
        spriteManager = (LinkedSpriteManager) spriteInfo.spriteManagerObject.GetComponent(typeof (LinkedSpriteManager));
        sprite = spriteManager.AddSprite
            (
                gameObject,
                spriteInfo.worldSize.x,
                spriteInfo.worldSize.y,
                (int) (spriteInfo.textureOffsetPx.x + spriteInfo.leftBottomPx.x),
                (int) (spriteInfo.textureOffsetPx.y + spriteInfo.leftBottomPx.y),
                (int) spriteInfo.widthHeightPx.x,
                (int) spriteInfo.widthHeightPx.y,
                false
            );
        buildAllAnimations();
        sprite.PlayAnim(lootAnim);
        // Removal is scheduled by method name, and onClick cancels it by the same name.
        Invoke("destroy", timeToLive);
    }
    private void buildAllAnimations(){
        buildAnimation(lootAnimation, lootAnim, "LootAnim");
        buildAnimation(lootCollectedAnimation, lootCollectedAnim, "LootCollectedAnim");
    }
    private void buildAnimation(SpriteAnimation from, UVAnimation to, string name){
        // A source with fewer than two frames leaves the target with no name, cycles or frames
        // set.
        if(2 > from.frames.Length) return;
        to.name = name;
        to.loopCycles = from.loopCycles;
        to.loopReverse = false;
        // Frame indices come from the source prepared against this loot's sprite info and manager,
        // so spriteManager must be set before building.
        to.BuildUVAnimFromInd(from.prepare(spriteInfo, spriteManager));
    }

    /// <summary>
    /// Target of the timed removal. It takes the sprite out of the shared manager before destroying
    /// the object.
    /// </summary>
    public virtual void destroy(){
    	spriteManager.RemoveSprite(sprite);
    	Object.Destroy(gameObject);
    }

    public override void onClick(){
        CancelInvoke("destroy");
        mark();
        // A Camp object with a CampController must exist when loot is clicked.
        GameObject gameCamp = GameObject.Find("Camp");
        CampController controller = (CampController) gameCamp.GetComponent(typeof(CampController));
        controller.getAquilifer().addLoot(gameObject);
        // Set last so that the next tap finds clicked true and skips this loot.
        lootClicked = true;
    }

    public override bool clicked(){
        return lootClicked;
    }

    private void mark(){
        sprite.PlayAnim(lootCollectedAnim);
    }

    public virtual Edge getEdge(){
        return edge;
    }
    public virtual void setEdge(GameObject u, GameObject v){
        // The edge holds the two objects passed in.
        edge = new Edge(u, v);
    }
    public virtual Vector3 getOffset(){
        // Half the world height upward; for example, a sprite 2 units tall gives (0, 1, 0).
        return new Vector3(0, spriteInfo.worldSize.y * 0.5f, 0);
    }

    /// <summary>
    /// Subclasses call this first, then add their own reward and call destroy.
    /// </summary>
    public virtual void gathered(){
        AchievementsParamCounter.incIntParameter(AchievementsIntParameter.LOOTS_COLLECTED);
        GameGlobals.addExp(LOOT_GATHER_EXP);
    }
    public virtual void  Main (){}
}
