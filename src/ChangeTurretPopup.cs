/*
 * Lets the player drag a turret with the mouse and, on release, takes it off the planet and stages
 * it as the planet's pending change turret. A press raycasts onto the "RayCastTurret" layer to
 * pick a TurretBase. Holding the button moves that turret with the cursor. Releasing detaches it,
 * resets its state, shows its icon and name in the new-turret slot, hides it and hands it to the
 * planet. The slot helpers tint an image white to show its sprite and set alpha to 0 to hide it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeTurretPopup : MonoBehaviour
{
	private TurretBase selectTurret;

	[SerializeField] Image dragSlotImage;
	[SerializeField] Image newTurretSlotImage;
	[SerializeField] GameObject exploParticleSrc;
	[SerializeField] Text newTurretNameText;

	/// <summary>
	/// -1 selects every layer until Awake replaces it with the mask for the turret layer.
	/// </summary>
	int layerMask = -1;

	private void Awake()
	{
		layerMask = LayerMask.GetMask("RayCastTurret");
	}

	public void SetNewTurretSlotImage(ETurret turretType)
	{
		newTurretSlotImage.color = Color.white;
		newTurretSlotImage.sprite = PlayerInfo.Instance.GetTurretIcon(turretType);
		newTurretNameText.text = PlayerInfo.Instance.GetTurretName(turretType);
	}

	public void SetDragSlotImage(ETurret turretType)
	{
		dragSlotImage.color = Color.white;
		dragSlotImage.sprite = PlayerInfo.Instance.GetTurretIcon(turretType);
	}

	public void DragSlotImageReset()
	{
		dragSlotImage.color = new Color(1, 1, 1, 0);
	}

	public void NewTurretSlotImageReset()
	{
		newTurretSlotImage.color = new Color(1, 1, 1, 0);
		newTurretNameText.text = string.Empty;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 999, layerMask);
			if (hit.collider != null)
			{
				// GetComponentInParent lets the hit collider sit on a child object of the turret.
				selectTurret = hit.collider.GetComponentInParent<TurretBase>();
			}
		}

		if (Input.GetMouseButton(0))
		{
			if (selectTurret != null)
			{
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// ScreenToWorldPoint keeps the camera's z, so z is set to 0 to keep the turret on
				// the 2D plane.
				mousePos.z = 0;
				selectTurret.transform.position = mousePos;
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			if (selectTurret != null)
			{
				UIManager.Instance.TouchBlockOn();
				int idx = -1;
				if (GameManager.Instance.planet.equipTurretList.ContainsKey(selectTurret))
				{
					idx = GameManager.Instance.planet.equipTurretList[selectTurret];
				}
				// Dictionary.Remove does nothing when the key is absent, so a turret that was
				// never equipped passes through unchanged.
				GameManager.Instance.planet.equipTurretList.Remove(selectTurret);
				selectTurret.transform.SetParent(null);
				selectTurret.CustomizeModeOff();
				selectTurret.FireStop();
				selectTurret.SpaceGarbageModeOn(false);
				selectTurret.collider2D.enabled = true;
				// After detaching, the turret stops customize mode and firing, turns its collider
				// on and takes a scale of 2 on each axis.
				selectTurret.transform.localScale = Vector3.one * 2;
				SetNewTurretSlotImage(selectTurret.myTurretType);
				selectTurret.gameObject.SetActive(false);
				if (exploParticleSrc)
				{
					// The explosion appears at the drop point, where the turret was last dragged.
					Instantiate(exploParticleSrc, selectTurret.transform.position, Quaternion.identity);
				}
				// TryChangeTempTurret runs before changeTempTurret is overwritten, so it still
				// sees the turret that was staged before this one.
				GameManager.Instance.planet.TryChangeTempTurret();
				GameManager.Instance.planet.changeTempTurret = selectTurret;
				// Clearing the selection ends the drag, so the next press must hit a turret again.
				selectTurret = null;
			}
		}
	}
}
