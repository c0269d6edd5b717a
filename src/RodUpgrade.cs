/*
 * One shop step: the rod it grants and its price.
 */
using System;

[Serializable] public class RodUpgrade
{
    public int cost;
    public Rod rod;
}
