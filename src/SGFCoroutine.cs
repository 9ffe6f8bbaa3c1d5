using UnityEngine;
using System.Collections;

/// <summary>
/// A coroutine started through TTCommon or GlobalObject: it holds the routine and the engine's
/// handle to the running coroutine.
/// </summary>
public class SGFCoroutine
{
	public Coroutine Coroutine { get; set; }

	IEnumerator routine;

	public SGFCoroutine(IEnumerator routine)
	{
		this.routine = routine;
	}

	public IEnumerator Run()
	{
		while(routine.MoveNext())
		{
			yield return routine.Current;
		}
	}
}

public class SGFCoroutine<T> : SGFCoroutine
{
	public SGFCoroutine(IEnumerator routine) : base(routine)
	{
	}
}
