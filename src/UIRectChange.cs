/*
 * Re-raises Unity's rect dimension change callback as a C# event, so other scripts can react when
 * the layout resizes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class UIRectChange : UIBehaviour
{
    public event Action RectTransformDimensionsChanged;

    protected override void OnRectTransformDimensionsChange()
    {
        base.OnRectTransformDimensionsChange();
        if(RectTransformDimensionsChanged != null)
            RectTransformDimensionsChanged();
    }
}
