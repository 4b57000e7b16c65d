using UnityEngine;

/// <summary>
/// Opening movie download state. UserInforMgr reads startFlag and sets flag.
/// </summary>
public class MovieDownloadController : MonoBehaviour
{
	public static bool startFlag = false;
	public static bool flag = false;
}
