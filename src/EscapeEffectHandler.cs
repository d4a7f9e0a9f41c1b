/*
 * Plays the object's animation at a speed scale, shortens its lifetime by the same factor, and
 * turns a child weapon trail on for a timed window. Initialize is expected to run before Start,
 * because the coroutine reads the scale right away and uses the trail that only Initialize finds.
 */
using UnityEngine;

public class EscapeEffectHandler : MonoBehaviour
{
    public float _lifeTime;

    public float _trailStartTime;
    public float _trailEndTime;

    MeleeWeaponTrail _weaponTrail;
    float _speedScale = 1f;

    public void Initialize(float speedScale)
    {
        _speedScale = speedScale;
        animation[animation.clip.name].speed = _speedScale;

        float invSpeedScale = 1f / _speedScale;
        Destroy(gameObject, invSpeedScale * _lifeTime);

        _weaponTrail = GetComponentInChildren<MeleeWeaponTrail>();
        _weaponTrail.Initialize();
        _weaponTrail.Use = false;
    }

    void Start()
    {
        StartCoroutine("Process_WeaponTrail");
    }

    System.Collections.IEnumerator Process_WeaponTrail()
    {
        yield return new WaitForSeconds(_trailStartTime / _speedScale);
        _weaponTrail.Emit = true;
        _weaponTrail.Use = true;

        // This wait starts when the trail starts, so _trailEndTime acts as a duration after the
        // start rather than as an absolute time.
        yield return new WaitForSeconds(_trailEndTime / _speedScale);
        _weaponTrail.Emit = false;
        _weaponTrail.Use = false;
    }
}
