/*
 * A shrine that, after the base Use succeeds and only when the user is a player character, refills
 * HP or mana by the maximum float amount according to _shrineType. It hides its water mesh once
 * the opening clip has had time to play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShrineBehaviour : BgObjBehaviour {
	[System.Serializable]
	public enum eShrineType {
		Health  = 0,
		Mana  	= 1,
	}

	public eShrineType _shrineType      = eShrineType.Health;
	public 	SkinnedMeshRenderer	_shrineWaterRenderer;

	public override bool Use( Transform pcChar ) {
		if( !base.Use(pcChar) ) {
			return false;
		}
		
		TorchCharacterController cController = pcChar.GetComponent<TorchCharacterController>();
		if( null == cController ) {
			return false;
		}
		
		if( false == cController._isPC ) {
			return false;
		}
		else {
			// The disappear coroutine starts before the refill, and Use returns true for any
			// player character whatever the shrine type.
			base.StartCoroutine( "Process_Disappear" );
		}
		
		
		if( _shrineType == eShrineType.Health ) {
			cController.AddHP( float.MaxValue );
		}
		else if( _shrineType == eShrineType.Mana ) {
			cController.AddMana( float.MaxValue );
		}
		
		return true;
	}
	
	System.Collections.IEnumerator Process_Disappear() {
		yield return new WaitForSeconds( animation[_openingClip.name].length );
		
		_shrineWaterRenderer.enabled = false;
	}
}
