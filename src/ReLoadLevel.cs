/*
 * Reloads the active scene by build index when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReLoadLevel : MonoBehaviour
{
	void Update()
	{
		if(Input.GetKeyDown("escape"))
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
	}
}
