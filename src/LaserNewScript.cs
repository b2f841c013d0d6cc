/*
 * Draws a vertical laser from start, middle and end sprites, with the sprites picked in Start from
 * the UserInfo.update_laser level. Each frame, Update flickers their alpha between 0.8 and 1 and
 * raycasts along transform.up for up to 40 units against layerm. On a hit, the middle is stretched
 * to the hit distance and the end cap is moved to its tip. With no hit, the middle grows by _Speed
 * per second.
 */
using UnityEngine;

public class LaserNewScript : MonoBehaviour {
	// Use this for initialization

	public GameObject _start;
    public GameObject _midle;
    public GameObject _end;

	private SpriteRenderer _renderStart;
	private SpriteRenderer _renderMiddle;
	private SpriteRenderer _renderEnd;
    public LayerMask layerm;
	private float maxLaserSize = 40;
    private float yChildHeight;

	[SerializeField] private Sprite[] _SpStart;
	[SerializeField] private Sprite[] _SpMidle;
	[SerializeField] private Sprite[] _SpEnd;

    public float _Speed = 1f;
    public float _damage = 30f;

    void Start()
    {
        // The world height of the middle sprite is read once and converts a distance into a y
        // scale.
        yChildHeight = _midle.GetComponent<Renderer>().bounds.size.y;
		_renderMiddle = _midle.GetComponent<SpriteRenderer>();
		_renderEnd = _end.GetComponent<SpriteRenderer> ();
		_renderStart = _start.GetComponent<SpriteRenderer> ();
		// update_laser is used 1-based; it must be at least 1 or index -1 throws. Levels at or
		// past the array length use the last sprite.
		if (UserInfo.update_laser < _SpStart.Length) {
			_renderStart.sprite = _SpStart[UserInfo.update_laser-1];
			_renderMiddle.sprite = _SpMidle[UserInfo.update_laser-1];
			_renderEnd.sprite = _SpEnd[UserInfo.update_laser-1];
		} else {
			// This branch indexes all three arrays by _SpStart's length, so _SpMidle and _SpEnd
			// need at least as many entries.
			_renderStart.sprite = _SpStart[_SpStart.Length-1];
			_renderMiddle.sprite = _SpMidle[_SpStart.Length-1];
			_renderEnd.sprite = _SpEnd[_SpStart.Length-1];
		}
    }

    void Update()
    {
        float alpha = Random.Range(0.8f, 1.0f);
		_renderStart.color = new Color(1f,1f,1f,alpha);
		_renderMiddle.color = new Color(1f,1f,1f,alpha);
		_renderEnd.color = new Color(1f,1f,1f,alpha);
        float fLaserSize = maxLaserSize;
        Vector2 vDir;
        RaycastHit2D hit;
        vDir = transform.up;
        hit = Physics2D.Raycast(transform.position, vDir, maxLaserSize, layerm.value);
        if (hit.collider)
        {
            // Example: a middle height of 0.5 and a hit 4 units away give a y scale of 8 and an
            // end local y of 4.
            fLaserSize = Vector2.Distance(transform.position, hit.point);
            _midle.transform.localScale = new Vector3(_midle.transform.localScale.x, fLaserSize / yChildHeight, _midle.transform.localScale.z);
            _end.transform.localPosition = new Vector3(_end.transform.localPosition.x, (fLaserSize / yChildHeight) / 2, _end.transform.localPosition.z);

			if(!_end.activeInHierarchy)
			{
				_end.SetActive(true);
			}
        }else
        {
            // Growth adds _Speed units of scale per second and stops once the y scale reaches
            // maxLaserSize.
            if (_midle.transform.localScale.y < maxLaserSize)
            {
				_midle.transform.localScale += new Vector3(0, _Speed*Time.deltaTime, 0);
				_end.transform.localPosition = new Vector3(_end.transform.localPosition.x, _midle.transform.localScale.y/2, _end.transform.localPosition.z);
				if(!_end.activeInHierarchy)
				{
					_end.SetActive(true);
				}
            }
        }
	}
}
