/*
 * Shows a frozen cell's overlay mesh at sorting order 1 and 80% opacity from the start, and
 * removes the cell with a glass-break sound when DeleteCell is called.
 */
using UnityEngine;

public class IceCell : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SetupFrozenCellMeshRender ();
	}

	void SetupFrozenCellMeshRender ()
	{
		MeshRenderer frozenCellMeshRenderer = GetComponentInChildren<MeshRenderer> ();
		frozenCellMeshRenderer.sortingOrder = 1;
		// Color is a struct, so it is copied, changed and assigned back; changing only the copy
		// would leave the material unchanged.
		Color frozenCellMeshRendererColor = frozenCellMeshRenderer.material.color;
		frozenCellMeshRendererColor.a = 0.8f;
		frozenCellMeshRenderer.material.color = frozenCellMeshRendererColor;
	}

	// Update is called once per frame
	void Update () {
	}

	public void DeleteCell()
	{
		MusicPlayer.PlayGlassBreak ();
		Destroy (gameObject);
	}
}
