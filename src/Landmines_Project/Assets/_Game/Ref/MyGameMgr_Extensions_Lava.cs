/*
 * Publishes its inspector-assigned lava-mode timer object and alive-count and warlock-time labels
 * through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGameMgr_Extensions_Lava : MonoBehaviour
{
	public static MyGameMgr_Extensions_Lava instance;
	public GameObject newModeTimeText;
	public Text AliveCount;
	public Text WarlockTimeText;
	void Awake()
	{
		instance = this;
	}
}
