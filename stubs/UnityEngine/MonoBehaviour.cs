// Stand-in for the Unity engine: MonoBehaviour, its coroutines and invokes.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool Awoken;
		internal bool Started;
		internal List<Routine> Routines = new List<Routine>();
		private List<Routine> invokes = new List<Routine>();

		/// <summary>
		/// Unity returns a Coroutine and will not start one on an inactive object. This stub
		/// returns nothing and starts it regardless.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine started = new Routine { Body = routine };
			Routines.Add(started);
			started.Step(this);
		}

		// Stops the coroutine that was started with that iterator.
		public void StopCoroutine(IEnumerator routine)
		{
			Routines.RemoveAll(r => r.Body == routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Routine { Method = methodName, WakeAt = Time.time + time, Rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.Method == methodName);
		}

		internal void RunRoutines()
		{
			foreach (Routine invoke in invokes.ToArray())
			{
				if (Time.time >= invoke.WakeAt && invokes.Contains(invoke))
				{
					invoke.WakeAt += invoke.Rate;
					Engine.Send(this, invoke.Method);
				}
			}
			foreach (Routine routine in Routines.ToArray())
			{
				if (Time.frameCount > routine.Frame && Time.time >= routine.WakeAt && Routines.Contains(routine))
				{
					routine.Step(this);
				}
			}
		}

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.Awoken = copy.Started = false;
			copy.Routines = new List<Routine>();
			copy.invokes = new List<Routine>();
			return copy;
		}
	}

	internal class Routine
	{
		public IEnumerator Body;
		public string Method;
		public float WakeAt;
		public float Rate;
		public int Frame;

		// Runs the coroutine to its next yield; it goes on in a later frame, after WaitForSeconds of scaled time.
		public void Step(MonoBehaviour owner)
		{
			bool more;
			try
			{
				more = Body.MoveNext();
			}
			catch (System.Exception e)
			{
				Engine.Report(e);
				more = false;
			}
			if (!more)
			{
				owner.Routines.Remove(this);
				return;
			}
			WaitForSeconds wait = Body.Current as WaitForSeconds;
			WakeAt = wait == null ? 0 : Time.time + wait.Seconds;
			Frame = Time.frameCount;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public class AsyncOperation
	{
	}

	public class HideInInspector : System.Attribute
	{
	}
}
