/*
 * Shows the device model and operating system once in Start and keeps a memory line current while
 * the object is enabled. OnEnable starts a loop that rewrites the memory text after every physics
 * step. OnDisable stops the loop and clears its handle, so a later OnEnable starts a fresh one.
 */
using UnityEngine;
using System.Collections;

public class DeviceInfo : MonoBehaviour {
    public UnityEngine.UI.Text deviceModel;
    public UnityEngine.UI.Text operatingSystem;
    public UnityEngine.UI.Text graphicsMemoryText;
    public UnityEngine.UI.Text systemMemoryText;

	void OnEnable() {
		updateCoroutine = StartCoroutine(UpdateCoroutine());
	}

	// Use this for initialization
	void Start() {
        deviceModel.text = string.Format("Device Model : {0}", SystemInfo.deviceModel);
        operatingSystem.text = string.Format("Operating System : {0}", SystemInfo.operatingSystem);

		graphicsMemorySize = SystemInfo.graphicsMemorySize.ToString();
		systemMemorySize = SystemInfo.systemMemorySize.ToString();
	}
	
	IEnumerator UpdateCoroutine() {
		while (true)
        {
			// Integer division by 1,048,576 gives whole megabytes, truncated, so 5,500,000 bytes
			// shows as 5.
			uint totalMem = UnityEngine.Profiling.Profiler.GetTotalAllocatedMemory() / (1024 * 1024);
            systemMemoryText.text = string.Format("System Memory Size : {0} / {1}", totalMem.ToString(), systemMemorySize);

			yield return new WaitForFixedUpdate();
		}
	}

	void OnDisable() {
		if (updateCoroutine != null) {
			StopCoroutine(updateCoroutine);
			updateCoroutine = null;
		}
	}

	private string graphicsMemorySize;
	private string systemMemorySize;
	private Coroutine updateCoroutine;
}
