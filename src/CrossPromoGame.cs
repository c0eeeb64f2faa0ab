/*
 * Lists the three games that can be cross-promoted.
 */
using UnityEngine;

public enum CrossPromoGame
{
    Daily2048, FancyDogs, FancyCatsSolitaite
}
