using System.Collections;

using UnityEngine;

namespace SelbeRio.Common
{
/// <summary>
/// Runs a coroutine on its own new GameObject, so it does not stop when the caller is disabled or
/// destroyed.
/// </summary>
public class StandaloneCoroutineHelper : MonoBehaviour
{
	public enum DestroyMode
	{
		NONE,
		DELAYED,
		IMMIDIATE		
	}

	/// <summary>
	/// DELAYED destroys the helper object after the routine ends, and NONE leaves it in the scene.
	/// </summary>
	public static Coroutine StartCoroutine (IEnumerator coroutine, string name, DestroyMode destroyMode = DestroyMode.DELAYED, bool persistThroughSceneLoad = false)
	{
		var helperGameObject = new GameObject (name);

		if (persistThroughSceneLoad)
		{
			DontDestroyOnLoad (helperGameObject);
		}	

		return helperGameObject.AddComponent <StandaloneCoroutineHelper> ().InternalStart (coroutine, destroyMode);		
	}

	private Coroutine InternalStart (IEnumerator coroutine, DestroyMode destroyMode)
	{
		return base.StartCoroutine (HelperRoutine (coroutine, destroyMode));
	}

	/// <summary>
	/// Steps the wrapped enumerator and yields on what it yields, so waits such as WaitForSeconds
	/// and nested routines delay it. On an exception the helper is destroyed before rethrowing.
	/// </summary>
	private IEnumerator HelperRoutine (IEnumerator coroutine, DestroyMode destroyMode)
	{
		bool canMoveNext;

		do
		{	
			try
			{
				canMoveNext = coroutine.MoveNext ();
			}
			catch
			{
				DoDestroy (destroyMode);				
				throw;
			}

			yield return canMoveNext ? coroutine.Current : null;
		}
		while (canMoveNext);

		DoDestroy (destroyMode);
	}

	private void DoDestroy (DestroyMode destroyMode)
	{
		switch (destroyMode)
		{
			case DestroyMode.DELAYED:
				Destroy (gameObject);
				break;

			case DestroyMode.IMMIDIATE:
				DestroyImmediate (gameObject);
				break;
		}
	}		
}
}
