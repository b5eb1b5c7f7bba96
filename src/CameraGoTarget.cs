using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides the menu camera along the garage's planet row to the planet with a given index.
/// </summary>
public class CameraGoTarget : MonoBehaviour
{
	// The garage's planet row, in EPlanet order.
	public List<Transform> targetList = new List<Transform>();
	[SerializeField]
	private float moveDuration = 0.3f;

	public void Find(int index)
	{
		// Only x changes: the camera keeps its height and depth.
		Transform camTrans = Camera.main.transform;
		Vector3 pos = camTrans.position;
		pos.x = targetList[index].position.x;
		camTrans.DOKill();
		camTrans.DOMove(pos, moveDuration);
	}
}
