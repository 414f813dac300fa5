// Stand-in for the iTween plug-in: the one call used, DrawLine, drawn as gizmo lines.
using UnityEngine;

public class iTween
{
	public static void DrawLine(Transform[] line, Color color)
	{
		Gizmos.color = color;
		for (int i = 1; i < line.Length; i++) Gizmos.DrawLine(line[i - 1].position, line[i].position);
	}
}
