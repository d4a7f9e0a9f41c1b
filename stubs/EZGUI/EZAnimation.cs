// Stands in for EZ GUI's animations (EZAnimation, AnimateScale, FadeText, PunchPosition, EZAnimator): each
// Do applies its end value at once, then calls its start and completion delegates.
using UnityEngine;

public class EZAnimation
{
	public enum ANIM_MODE
	{
		FromTo
	}

	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	protected object _subject;

	public object GetSubject()
	{
		return _subject;
	}

	public static float cubicOut(float time, float start, float delta, float duration)
	{
		time = time / duration - 1f;
		return delta * (time * time * time + 1f) + start;
	}

	protected void Finish(CompletionDelegate startDel, CompletionDelegate del)
	{
		if (startDel != null)
		{
			startDel(this);
		}
		if (del != null)
		{
			del(this);
		}
	}
}

public class AnimateScale : EZAnimation
{
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		AnimateScale anim = new AnimateScale();
		anim._subject = sub;
		sub.transform.localScale = dest;
		anim.Finish(startDel, del);
		return anim;
	}
}

public class FadeText : EZAnimation
{
	public static FadeText Do(SpriteText sub, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		FadeText anim = new FadeText();
		anim._subject = sub;
		sub.Color = dest;
		anim.Finish(startDel, del);
		return anim;
	}
}

// A punch ends where it started.
public class PunchPosition : EZAnimation
{
	public static PunchPosition Do(GameObject sub, Vector3 magnitude, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		PunchPosition anim = new PunchPosition();
		anim._subject = sub;
		anim.Finish(startDel, del);
		return anim;
	}
}

// Animations end as they start, so there is nothing to stop.
public class EZAnimator
{
	static readonly EZAnimator _instance = new EZAnimator();

	public static EZAnimator instance
	{
		get { return _instance; }
	}

	public void Stop(GameObject obj)
	{
	}
}
