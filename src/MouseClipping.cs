using UnityEngine;

/// <summary>
/// Keeps the cursor inside the game window during play and frees it in menus.
/// </summary>
public class MouseClipping : MonoBehaviour
{
	protected static MouseClipping instance;

	public static MouseClipping Ins
	{
		get
		{
			if (instance == null)
			{
				instance = (MouseClipping)FindObjectOfType(typeof(MouseClipping));

				if (instance == null)
				{
					Debug.LogError("MouseClipping Instance Error");
				}
			}
			return instance;
		}
	}

	public void UseClipping()
	{
		Cursor.lockState = CursorLockMode.Confined;
	}

	public void DoNotUseClipping()
	{
		Cursor.lockState = CursorLockMode.None;
	}
}
