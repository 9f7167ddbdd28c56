/*
 * Layer numbers held in static fields, from 8 to 17 with 9 not assigned; the fields are not
 * readonly, so any code can reassign them.
 */
#region Using Namespaces

using UnityEngine;

#endregion

public static class  Layers
{
    #region Layer Variables

    public static int slice = 8;
    public static int recycler = 10;
    public static int faller = 11;
    public static int ballCollider = 12;
    public static int meterMarker = 13;
    public static int meterMarkerRecycler = 14;
    public static int tutorialCollider = 15;
    public static int ruby = 16;
    public static int boost = 17;

    #endregion
}
