/*
 * Shows a turret preview. OnTurret activates the chosen turret from turretList, starts its firing
 * and sets how the preview enemy moves. Meanwhile weaponTrans spins for 0.3 seconds, and on
 * completion OverDirection hides the previous turret and resets transforms. Touch input is blocked
 * from the start of OnTurret until OverDirection runs, or until the early return when the same
 * turret is picked again. The first call also turns customize mode off on every turret and hides
 * all turrets but the chosen one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class PreviewManager : MonoBehaviour {
	public static PreviewManager Instance;
	private TurretBase nowOpenTurret;
	private TurretBase prevOpenTurret;  // <--- 이전에 열린 포탑

	public List<TurretBase> turretList;
	public Transform weaponTrans;
	public EnemyBase previewEnemy;
	public ETurret selectedTurretType = ETurret.NONE;

	/// <summary>
	/// Stays true until the first OnTurret call ends, gating the one-time pass over every turret.
	/// </summary>
	private bool isFirst = true;
	void Awake() {
		Instance = this;
	}  

	void OnEnable() {
	}  

	public void OnTurret(ETurret turretType) {
		MainUIManager.Instance.TouchBlockOn();

		if (!this.gameObject.activeSelf) this.gameObject.SetActive(true);

		if (!previewEnemy.gameObject.activeSelf) previewEnemy.gameObject.SetActive(true);

		foreach (TurretBase nowTurret in turretList) {
			// 처음 한 번만 모든 포탑의 커스터마이즈 모드를 끈다.
			if (isFirst) {
				nowTurret.CustomizeModeOff();
			}

			// Picking the open turret again only restarts its fire and enemy movement, with no
			// spin.
			if (turretType == nowTurret.myTurretType) {
				// 이전 포탑과 지금 켜지는 포탑이 같다면 다시 활성화
				if (nowOpenTurret == nowTurret) {
					EnemyMoveType(turretType);
					nowOpenTurret.FireStop(); nowOpenTurret.FireStart();
					MainUIManager.Instance.TouchBlockOff();
					return;
				} else {
					// Remembered so OverDirection can hide it once the spin finishes.
					prevOpenTurret = nowOpenTurret;	
					nowOpenTurret = nowTurret;
					selectedTurretType = nowTurret.myTurretType;

					if (nowOpenTurret != null) {
						AudioManager.Instance.PlaySFX("ui_preview_on");
						// The 180-degree local flip cancels the parent's -180 rotation at the
						// tween's end, so resetting both to identity in OverDirection keeps the
						// same net facing.
						nowOpenTurret.transform.localPosition = new Vector3(0, -1.12f, 0);
						nowOpenTurret.transform.localRotation = Quaternion.Euler(0, 0, 180);
						nowOpenTurret.gameObject.SetActive(true);
						nowOpenTurret.FireStart();
					}
						
					// 처음이 아니라면, 다른 포탑을 Off 시킬 필요가 없으니 break
					if (!isFirst) break;
				}
			} else {
				// Only the first call hides the other turrets; after that, OverDirection hides
				// just the previous one.
				if (isFirst) nowTurret.gameObject.SetActive(false);
			}
		}

		// Stops a spin still running from a quick earlier pick so the tweens do not stack; a
		// killed tween's OnComplete does not fire.
		DOTween.Kill(weaponTrans);
		weaponTrans.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, -180), .3f).OnComplete(()=> {
			OverDirection();
		});
			
		EnemyMoveType(turretType);
		
		if (!isFirst) { 
			if (nowOpenTurret != null) {
				nowOpenTurret.gameObject.SetActive(true);
				nowOpenTurret.FireStart();
			}
		}

		if (isFirst) isFirst = false;
	}  // 포탑 오픈

	/// <summary>
	/// Listed types make the enemy move horizontally, DRILL and PUSH vertically, and any other
	/// type, such as NONE, stops it.
	/// </summary>
	void EnemyMoveType(ETurret turretType) {
		switch (turretType) {
			case ETurret.LASER:
			case ETurret.Y:
			case ETurret.MISSILE:
			case ETurret.MISSILE_MULTI:
			case ETurret.EMP:
			case ETurret.FREEZER:
			case ETurret.GRAVITY:
			case ETurret.DAMAGING:
			case ETurret.VENUS:
			case ETurret.MINE:
			case ETurret.FLAMETHROWER:
			case ETurret.PODLASER:
				previewEnemy.StartPreviewMove();
				break;
			case ETurret.DRILL:
			case ETurret.PUSH:
				previewEnemy.StartPreviewMoveVertical();
				break;
			default:
				previewEnemy.StopPreviewMove();
				break;
		}
	}

	void OverDirection() {
		if (prevOpenTurret != null) {
			prevOpenTurret.gameObject.SetActive(false);
		}

		if (nowOpenTurret) {
			nowOpenTurret.transform.localPosition = Vector3.zero;
			nowOpenTurret.transform.localRotation = Quaternion.identity;

			weaponTrans.localRotation = Quaternion.identity;
		}

		MainUIManager.Instance.TouchBlockOff();
	}  // 방향 회전시키기

	/// <summary>
	/// Needs an open turret: before any OnTurret or after OffTurret, nowOpenTurret is null.
	/// </summary>
	public void RefreshAfterUpgrade() {
		if (!nowOpenTurret.gameObject.activeSelf) nowOpenTurret.gameObject.SetActive(true);
		nowOpenTurret.FireStop(); nowOpenTurret.FireStart();
	}  // 업그레이드 클릭하면 리프레쉬 시켜준다.

	public void OffTurret() {
		if (nowOpenTurret != null) {
			nowOpenTurret.gameObject.SetActive(false);
		}
		// Clearing it makes the next OnTurret of the same type take the full opening path instead
		// of the restart shortcut.
		nowOpenTurret = null;
		
	}  // 오프



}  // class
