using UnityEngine;

public class PathManager : MonoBehaviour 
{
	public Transform[] waypoints;
	public Color color1 = new Color (1.0f, 0.0f, 1.0f, 0.5f);
	public Color color2 = new Color(1.0f, 0.92156863f, 0.015686275f, 0.5f);

	private float radius=0.4f;
	private Vector3 size = new Vector3(0.7f,0.7f,0.7f);


	void OnDrawGizmos()
	{
		// Children named exactly "Waypoint" get color2 spheres and all others get color1 cubes.
		// The line follows the waypoints array, not the children.
		foreach(Transform t in transform)
		{
			if(t.name=="Waypoint")
			{
				Gizmos.color=color2;			
				Gizmos.DrawWireSphere(t.position,radius);
			}
			else
			{
				Gizmos.color=color1;
				Gizmos.DrawWireCube(t.position,size);
			}
		}
		//drawline
		iTween.DrawLine(waypoints,color2);
	}

}
