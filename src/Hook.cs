/*
 * An Item subtype with no fields of its own, so only name and image.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Hook", menuName = "Hook")]
public class Hook : Item
{
}
