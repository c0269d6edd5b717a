/*
 * Base asset for shop goods, holding a display name and sprite. NewItem fills both from the asset
 * name.
 */
using UnityEngine;

public class Item : ScriptableObject
{
    public string DisplayName;
    public Sprite DisplayImage;
}
