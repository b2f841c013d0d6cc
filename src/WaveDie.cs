/*
 * Returns a wave to ObjectPool once this object passes the exit chosen by _Typer, checked every
 * frame after movement.
 */
using UnityEngine;

public class WaveDie : MonoBehaviour
{
    public enum TYPER_END
    {
        IDLE,
        BOTTOM,
        LEFT,
        RIGHT,
        PATH,
    }

    [SerializeField] GameObject _Waves;
    [SerializeField] GameObject _Finsh;

    /// <summary>
    /// IDLE has no case below, so such a wave is never returned from here.
    /// </summary>
    [SerializeField] TYPER_END _Typer;

    private void LateUpdate() {
        if(_Waves != null)
        {
            switch (_Typer)
            {
                // BOTTOM, LEFT and RIGHT compare local coordinates against fixed limits of -7, -5
                // and 6, so they depend on where the parent sits.
                case TYPER_END.BOTTOM:
                    if(transform.localPosition.y <= -7)
                    {
                        SingletonBehaviour<ObjectPool>.Instance.PoolObject(_Waves);
                    }
                    break;
                case TYPER_END.LEFT:
                    if(transform.localPosition.x <= -5)
                    {
                        SingletonBehaviour<ObjectPool>.Instance.PoolObject(_Waves);
                    }
                    break;
                case TYPER_END.RIGHT:
                    if(transform.localPosition.x >= 6)
                    {
                        SingletonBehaviour<ObjectPool>.Instance.PoolObject(_Waves);
                    }
                    break;
                case TYPER_END.PATH:
                    // PATH uses world positions instead and needs _Finsh set; the wave ends within
                    // 1 unit of it.
                    if(Vector3.Distance(transform.position, _Finsh.transform.position) < 1)
                    {
                        SingletonBehaviour<ObjectPool>.Instance.PoolObject(_Waves);
                    }
                    break;
            }
        }
    }
}
