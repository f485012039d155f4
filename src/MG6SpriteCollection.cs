/*
 * Serializable pairing of a name with a list of sprites, so it can be filled in the Unity
 * Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MG6SpriteCollection
{
    public string name;
    public List<Sprite> sprites;
}
