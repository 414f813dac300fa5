using UnityEngine;
using UnityEngine.UI;
public class Loading : MonoBehaviour {

	public Image bar;
	AsyncOperation a;
	bool isAdd;

	void Start () {
	}
	
	public void levelName(string levelName)
	{
		a = Application.LoadLevelAsync(levelName);
	}
	public void levelName(int levelNo)
	{
		a = Application.LoadLevelAsync(levelNo);
	}



	/// <summary>
	/// Call one of the levelName overloads before this object updates, since a is read every frame.
	/// </summary>
	void Update () {

		bar.fillAmount = a.progress;

		if(a.progress >0.5f && !isAdd)
		{
			isAdd = true;
			print ("ads Time");
		
		}

		if(a.isDone)Destroy (gameObject);

	}

}
