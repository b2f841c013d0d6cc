// Stand-in for UnitySteer2D's AutonomousVehicle2D: in place of the steering, each Update moves its
// object down at the speed set.
using UnityEngine;

namespace UnitySteer2D.Behaviors
{
    public class AutonomousVehicle2D : MonoBehaviour
    {
        [SerializeField] float speed;

        public void setSpeed(float value) { speed = value; }

        void Update()
        {
            transform.position -= new Vector3(0, speed * Time.deltaTime, 0);
        }
    }
}
