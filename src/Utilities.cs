/*
 * Checks whether a layer's bit is set in a mask: layer 3 with mask 8 gives true.
 */
using UnityEngine;

public static class Utilities
{
    public static bool IsMaskContainsLayer(LayerMask mask, int layer)
    {
        return (mask & (1 << layer)) != 0;
    }
}
