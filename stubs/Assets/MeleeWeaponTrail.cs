// Stands in for the MeleeWeaponTrail asset (with the studio's Initialize and Clear): inert; _base and _tip
// are the blade's ends.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public Transform _base;
	public Transform _tip;

	public bool Emit { get; set; }
	public bool Use { get; set; }

	public void Initialize()
	{
	}

	public void Clear()
	{
	}
}
