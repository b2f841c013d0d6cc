// Stand-in for the ProgressBar library's ProgressBarBehaviour: it only keeps its value (0 to 100).
using UnityEngine;

namespace ProgressBar
{
    public class ProgressBarBehaviour : MonoBehaviour
    {
        public float Value { get; set; }
    }
}
