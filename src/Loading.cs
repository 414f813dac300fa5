using UnityEngine;
using UnityEngine.UI;
public class Loading : MonoBehaviour {

	public Image bar;
	AsyncOperation operation;
	bool isAdShown;

	void Start () {
	}
	
	public void levelName(string levelName)
	{
		operation = Application.LoadLevelAsync(levelName);
	}
	public void levelName(int levelNo)
	{
		operation = Application.LoadLevelAsync(levelNo);
	}



	/// <summary>
	/// Call one of the levelName overloads before this object updates, since operation is read every frame.
	/// </summary>
	void Update () {

		bar.fillAmount = operation.progress;

		if(operation.progress >0.5f && !isAdShown)
		{
			isAdShown = true;
			print ("ads Time");
		
		}

		if(operation.isDone)Destroy (gameObject);

	}

}
