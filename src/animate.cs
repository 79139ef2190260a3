/*
 * Shows one cell of a sprite sheet by setting the material's texture offset and scale every frame.
 */
using UnityEngine;

[System.Serializable]
public class animate : MonoBehaviour {
	public int colCount = 4;
	public int rowCount = 4;
	public int rowNumber;
	public int colNumber;
	public int totalCells = 4;
	public int fps = 10;
	public Vector2 offset;

	public virtual void Update () {
		// With fps forced to 0 the index is always 0, so the cell comes only from rowNumber and
		// colNumber.
		fps = 0;
		SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	public virtual void SetSpriteAnimation (int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) {
		int index = (int) (Time.time * fps);
		index = index % totalCells;

		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);

		var uIndex = index % colCount;
		var vIndex = index / colCount;

		// Rows count from the top: on a 4x4 sheet, row 1 column 2 gives size 0.25 and offset (0.5,
		// 0.5).
		offset = new Vector2 ((uIndex + colNumber) * size.x, (1.0f - size.y) - (vIndex + rowNumber) * size.y);

		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
