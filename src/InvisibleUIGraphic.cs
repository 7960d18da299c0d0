/*
 * A UI Graphic that builds an empty mesh, so it draws nothing but still counts as a Graphic for
 * raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class InvisibleUIGraphic : Graphic {
	protected override void OnPopulateMesh(VertexHelper vh)
	{
		vh.Clear ();
	}
}
