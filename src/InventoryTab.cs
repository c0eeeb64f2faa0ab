/*
 * Lists inventory tabs; None is 0, so Cat, Clothes and Toy are 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public enum InventoryTab
{
    None = 0, Cat, Clothes, Toy
}
