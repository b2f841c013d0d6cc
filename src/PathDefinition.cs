using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PathDefinition : MonoBehaviour
{
    public Transform[] _point;
    /// <summary>
    /// Endless ping-pong over the points. Three points give 0,1,2,1,0,1,…; one point repeats. A
    /// null or empty array yields nothing.
    /// </summary>
    public IEnumerator<Transform> GetPathEnumerator()
    {
       
        if (_point == null || _point.Length < 1)
            yield break;

        var direction = 1; // 1 or -1
        var index = 0;

        while (true)
        {
            yield return _point[index];

            if (index <= 0)
                direction = 1;
            else if (index >= _point.Length - 1)
                direction = -1;

            index = (index + direction) % _point.Length;

        }
    }

    // Show the path in the editor
    public void OnDrawGizmos()
    {
        // A line needs at least two points.
        if (_point == null || _point.Length < 2)
            return;

        for (var i = 1; i < _point.Length; i++)
        {
            Gizmos.DrawLine(_point[i - 1].position, _point[i].position);
        }
    }
}
