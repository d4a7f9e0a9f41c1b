/*
 * Plays a sprite-sheet animation by stepping the material's texture offset across a tilesX by
 * tilesY grid, optionally spinning the object while it plays. OnEnable can start it and OnDisable
 * stops it.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimHandler : MonoBehaviour {
	public int tilesX;
	public int tilesY;
	public bool _autoStart;
	public bool _isRotate;
	
	[HideInInspector]
	public float duration;
	
	private bool _isPlaying = false;
	private Vector2 currTextureOffset = Vector2.zero;
	public float _loopDuration = 1.0f;
	public bool _isLooping = true;
	
	void OnEnable()
	{
		if (_autoStart) {
			StartAnim(_loopDuration, _isLooping);
		}
	}

	void OnDisable()
	{
		StopAnim();
	}

	/// <summary>
	/// Animate_Texture is started first because it sets _isPlaying before its first wait, and
	/// Animate_Rotation's loop only runs while that flag is true.
	/// </summary>
	public void StartAnim(float loopDuration, bool isLooping = true)
	{
		_isLooping = isLooping;
		UpdateAnimSpeed(loopDuration);
		StartCoroutine("Animate_Texture");
		if (_isRotate) {
			StartCoroutine("Animate_Rotation");	
		}
		
	}
	
	public void UpdateAnimSpeed(float loopDuration) {
		duration = loopDuration;
	}

	public void StopAnim()
	{
		StopCoroutine("Animate_Texture");
		StopCoroutine("Animate_Rotation");
		_isPlaying = false;
	}
	
	public bool IsPlaying() { return _isPlaying; }
	
	IEnumerator Animate_Texture()
	{		
		_isPlaying = true;
		float stepOffsetX = 1.0f/tilesX;
		float stepOffsetY = 1.0f/tilesY;

		do {
			int currTileX = 0;
			// Frames start at the top row and go left to right, then move down one row; the row
			// index is clamped at 0.
			int currTileY = tilesY-1;
			renderer.material.mainTextureScale = new Vector2(stepOffsetX, stepOffsetY);
			currTextureOffset.x = 0;
			currTextureOffset.y = currTileY*stepOffsetY;

			for(int i=0; i < tilesX*tilesY; i++)
			{
				renderer.material.mainTextureOffset = currTextureOffset;
				float loopDuration = duration;
				// Each frame lasts duration divided by the tile count: 4x4 tiles over 1.6 s gives
				// 0.1 s per frame.
				float animateStep = duration*stepOffsetX*stepOffsetY;
				
				yield return new WaitForSeconds(animateStep);
				if (currTileX == tilesX-1) {
					currTileX = 0;
					currTileY = Mathf.Max(currTileY-1,0);
				} else {
					currTileX++;
				}
				
				currTextureOffset.x = currTileX*stepOffsetX;
				currTextureOffset.y = currTileY*stepOffsetY;
			}
		} while (_isLooping);

		_isPlaying = false;
	}
	
	IEnumerator Animate_Rotation()
	{
		while (_isPlaying) {
			yield return null;
			// One full turn per second, in the negative direction about the forward axis.
			float rotateStep = 360.0f * Time.deltaTime;
			transform.Rotate(Vector3.forward, -rotateStep);
		}
	}
}
