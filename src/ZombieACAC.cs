/*
 * Passes a call to InitOver on the parent's Zombie, and does nothing when the parent has none.
 */
using UnityEngine;

public class ZombieACAC : MonoBehaviour
{
    private Zombie _zombie;
    void Awake()
    {
        _zombie = transform.parent.GetComponent<Zombie>();
    }
    public void InitAnimeOver()
    {
        if(_zombie != null)
        {
            _zombie.InitOver();
        }
    }
}
