/*
 * One shop step: the knife it grants and its cost. ShopManager equips it on purchase.
 */
using System;

[Serializable] public class KnifeUpgrade
{
    public int cost;
    public Knife knife;
}
