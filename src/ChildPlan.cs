/*
 * Wingman plane that loses health to enemy bullets, deactivates at zero health, and collects
 * items. PLAN items add a way to its UbhNwayShot, up to 3, and pass the same upgrade to the
 * partner _plant. Other items go to the player's setItemEatPlayer with sound 2. Animator Status is
 * 1 while an enemy bullet overlaps the plane and 0 once it leaves.
 */
using UnityEngine;

public class ChildPlan : MonoBehaviour {
	private float _Blood = 50f;
    private int numberWay;
	public ChildPlan _plant;
    public Animator _Animator;
    public PlayerControll _Player;
    public UbhNwayShot _ubhNwayShot;
	
	void Start () {
		// Float math: update_plan 1 gives 50 + 50/10 = 55 health.
		_Blood = _Blood+ _Blood*UserInfo.update_plan/10;	
	}
	
	void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "BulletEnemy")
        {
            _Animator.SetInteger("Status", 1);
           	BulletEnemy _Bullet = other.gameObject.GetComponent<BulletEnemy>();
	        if (_Bullet != null)
	        {
	        		_Blood-=_Bullet._damage;
	            	if( _Blood <=0)
	            	{
	            		 GameObject _Effect = SingletonBehaviour<ObjectPool>.Instance.GetObjectForType("EffectBullet", true);
                		_Effect.transform.position =  other.transform.position ;
	            		this.gameObject.SetActive(false);
	            	}
	        }
        }else if(other.tag == "Item")
        {
            Item _Item = other.gameObject.GetComponent<Item>();
	        if (_Item != null)
	        {
                switch (_Item._Type)
	            {
		            case Item.ITEM_TYPE.PLAN:
                        // numberWay starts at 0, so pickups give 1, 2, then 3 ways; later pickups
                        // change nothing.
                        if(numberWay < 3)
                           {
                                numberWay++;
                                _ubhNwayShot._WayNum = numberWay;
                                if (_plant != null){
                                    // setChildPlan does not call back to its partner, so the two
                                    // planes cannot keep upgrading each other in a loop.
                                    _plant.setChildPlan();
                                }
                            }
		            break;
                    default:
                        playSound(2);
                        _Player.setItemEatPlayer(_Item);
                     break;
	            }
            	
                

	        }
            // The item object is destroyed even when it has no Item component.
            Destroy(other.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "BulletEnemy")
        {
         _Animator.SetInteger("Status", 0);
        }
    }
    void playSound(int sound)
	{
		if (SoundManager.getInstance() != null && SoundManager.getInstance().isSound() == 0)
		{
			SoundManager.getInstance().PlaySound(sound);
		}
	}

	public void setChildPlan()
	{
        
		if (numberWay < 3) {
			numberWay++;
			_ubhNwayShot._WayNum = numberWay;
		}
        
	}
}
