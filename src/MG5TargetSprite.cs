/*
 * Pairs a sprite with the name that clicked objects are compared against in MG5Controller.Match.
 */
using UnityEngine;

[System.Serializable]
public class MG5TargetSprite
{
    public string name;
    public Sprite sprite;
}
