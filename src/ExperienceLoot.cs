/*
 * When gathered, runs the base loot step, adds exp globally, then removes itself.
 */
using UnityEngine;
[System.Serializable]
public class ExperienceLoot : LootController
{
    public int exp;

    public override void gathered(){
        base.gathered();
        GameGlobals.addExp(exp);
        destroy();
    }
    public override void  Main (){}
}
