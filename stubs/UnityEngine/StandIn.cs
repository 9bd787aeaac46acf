// Stand-in only, NOT a Unity API: the entry point a host uses to run the engine one frame at a time.
namespace UnityEngine
{
	public static class StandIn
	{
		// Advances Time by dt with keyUp released this frame, runs Start for behaviours not yet started,
		// Update for enabled behaviours on active objects, then the coroutines that are due. If
		// Application.Quit ran, destroys every scene root and returns false.
		public static bool StepFrame(float dt, KeyCode keyUp = KeyCode.None)
		{
			Time.ms_dTime += dt;
			Time.deltaTime = dt;
			Time.frameCount++;
			Input.ms_eKeyUp = keyUp;

			Scene.ms_tBehaviours.RemoveAll(b => b.m_IsDestroyed);
			Behaviour[] tSnap = Scene.ms_tBehaviours.ToArray();
			foreach (Behaviour b in tSnap)
			{
				if (b.m_IsStarted || b.m_IsDestroyed || !b.enabled || !b.m_pGO.m_IsLive) continue;
				b.m_IsStarted = true;
				Scene.Invoke(b, "Start");
			}
			foreach (Behaviour b in tSnap)
			{
				if (!b.m_IsStarted || b.m_IsDestroyed || !b.enabled || !b.m_pGO.m_IsLive) continue;
				Scene.Invoke(b, "Update");
			}

			Scene.ms_tCo.RemoveAll(co => co.m_IsDone);
			foreach (Coroutine co in Scene.ms_tCo.ToArray())
			{
				if (co.m_IsDone || co.m_iFrame >= Time.frameCount || Time.ms_dTime < co.m_dUntil) continue;
				Scene.Step(co);
			}

			Input.ms_eKeyUp = KeyCode.None;
			if (!Application.ms_IsQuit) return true;
			Application.ms_IsQuit = false;
			foreach (GameObject g in Scene.ms_tRoots.ToArray()) Object.Destroy(g);
			return false;
		}
	}
}
