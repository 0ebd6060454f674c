// Stand-in for Unity's engine (UnityEngine): coroutines and what they yield.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Advance runs a routine to its next yield and records the frame, the time or the coroutine it
	/// now waits for; any other yielded value, null included, waits one frame. The frame loop polls
	/// IsReady. Finish resumes at once a parent that waits on it, unless that parent was stopped.
	/// </summary>
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		internal bool stopped;
		internal bool atEndOfFrame;
		int readyFrame;
		float readyTime;
		Coroutine waitingFor;
		Coroutine parent;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Whether the frame loop may resume it now: atEndOfFrame tells which of the two places in the frame asks
		internal bool IsReady(bool endOfFrame)
		{
			if (done || stopped || endOfFrame != atEndOfFrame)
			{
				return false;
			}
			if (atEndOfFrame)
			{
				return Time.frameCount >= readyFrame;
			}
			if (waitingFor != null)
			{
				return false;
			}
			return Time.frameCount >= readyFrame && Time.time >= readyTime;
		}

		internal void Advance()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (stopped)
			{
				return;
			}
			if (!more)
			{
				Finish();
				return;
			}
			var current = routine.Current;
			atEndOfFrame = current is WaitForEndOfFrame;
			readyFrame = atEndOfFrame && World.phase < World.EndOfFramePhase ? Time.frameCount : Time.frameCount + 1;
			readyTime = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0f;
			waitingFor = current as Coroutine;
			if (waitingFor != null)
			{
				if (waitingFor.done)
				{
					waitingFor = null;
					Advance();
				}
				else
				{
					waitingFor.parent = this;
				}
			}
		}

		void Finish()
		{
			done = true;
			owner.coroutines.Remove(this);
			if (parent != null && !parent.stopped)
			{
				parent.waitingFor = null;
				parent.Advance();
			}
		}
	}
}
