/*
 * An Item subtype with no fields of its own, so only name and image.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Rod", menuName = "Rod")]
public class Rod : Item
{
}
