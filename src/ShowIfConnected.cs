/*
 * Keeps the object shifted by deltaPos until GameCenter reports a connection, then slides it back
 * to its start position with iTween. If it is not connected at Start, it subscribes to connection
 * changes and slides in or out on each one.
 */
using UnityEngine;

public class ShowIfConnected : MonoBehaviour
{
	public Vector2 deltaPos;


	void Start()
	{
		originalPos = transform.localPosition;
		hidePos = originalPos;
		hidePos.x += deltaPos.x;
		hidePos.y += deltaPos.y;

		transform.localPosition = hidePos;

		if (GameCenter.Instance.IsConnected) {
			ShowUi (true);
		} else {

			GameCenter.Instance.onConnectionStatusChanged += OnConnectionStatusChanged;
		}
	}

	void OnConnectionStatusChanged()
	{
		ShowUi (GameCenter.Instance.IsConnected);
	}

	Vector3 originalPos;
	Vector3 hidePos;
	void ShowUi(bool v)
	{
		iTween.Stop (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", v? originalPos : hidePos, "islocal", true, "time", 1f, "easetype", "easeOutQuad"));
	}



}
