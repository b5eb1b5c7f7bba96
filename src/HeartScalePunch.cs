/*
 * Each time the object is enabled, its scale goes from 1 up to 1.2 over 0.1 seconds, then back to
 * 1 over 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class HeartScalePunch : MonoBehaviour
{
	[HideInInspector]
	public Transform transform;

	private void Awake()
	{
		transform = GetComponent<Transform>();
	}

	private void OnEnable()
	{
		transform.localScale = Vector3.one;
		transform.DOScale(1.2f, 0.1f)
			.OnComplete(() =>
			{
				transform.DOScale(1f, 0.2f);
			});
	}
}
