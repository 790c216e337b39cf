using UnityEngine;

[System.Serializable]
public class opendorrara : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		// Fade Effect
		var col = GetComponent<GUITexture>().color;
		col.a = (float)(1);
		base.GetComponent<GUITexture>().color = col;
		var i = 0;
		var touches = Input.touches;
		for (int _nbItems36 = touches.Length; i < _nbItems36; i++)
		{
			if (((GetComponent<GUITexture>().HitTest(touches[i].position) && touches[i].phase == TouchPhase.Began)))
			{
				var val = 0.2f;
				var x = GetComponent<GUITexture>().color;
				x.a = val;
				base.GetComponent<GUITexture>().color = x;
				// Only TouchPhase.Began opens the link, so a held finger opens it once.
				Application.OpenURL("http://www.gamestudio.example/?g=puredrift");
			}
		}
	}
}
