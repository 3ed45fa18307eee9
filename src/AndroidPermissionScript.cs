using UnityEngine;

public class AndroidPermissionScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        RequestPermission();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void RequestPermission()
    {
        // Asks for WRITE_EXTERNAL_STORAGE. A plain denial asks again at once; after "never ask
        // again" the system would deny each request at once, so it is not asked again.
        UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE, OnAllow, OnDeny, OnDenyAndNeverAskAgain);
    }

    /// <summary>
    /// Nothing further is done when access is granted.
    /// </summary>
    private void OnAllow()
    {
    }

    private void OnDeny()
    {
        RequestPermission();
    }

    private void OnDenyAndNeverAskAgain()
    {
    }
}
