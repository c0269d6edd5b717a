/*
 * One shop step: the hook it grants and its price.
 */
using System;

[Serializable] public class HookUpgrade
{
    public int cost;
    public Hook hook;
}
