/*
 * An empty BoardObject subclass that serves as the common base type for gifts.
 */
using UnityEngine;

public class GiftBehaviour : BoardObject
{
}
