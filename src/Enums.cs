/*
 * Shared enums for tile kinds, gift kinds, a two-state box flag and the two layers a panel can be
 * created on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace proBrain2048 {
    /// <summary>
    /// num2 is 0 and each later value doubles the number up to num262144 at 17; numMax, numDouble
    /// and numBomb follow at 18, 19 and 20.
    /// </summary>
    public enum BoxType {
        num2 = 0,
        num4,
        num8,
        num16,
        num32,
        num64,
        num128,
        num256,
        num512,
        num1024,
        num2048,
        num4096,
        num8192,
        num16384,
        num32768,
        num65536,
        num131072,
        num262144,
        numMax,
        numDouble,
        numBomb,
    }

    public enum GiftType {
        red,
        thank,
        god
    }

    public enum boxState {
        Picking, Free
    }

    public enum panelLevel {
        Normal, Tips
    }

}
