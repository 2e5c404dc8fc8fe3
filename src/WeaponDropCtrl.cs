/*
 * Shows one weapon model chosen by list position and fires the "drop" trigger on the "root"
 * child's Animator, after Awake has hidden every model. An index outside the list hides all models
 * but still plays the drop.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponDropCtrl : MonoBehaviour {

    [SerializeField]
    private List<GameObject> _weapons = new List<GameObject>();

	public void DropWeapon(int index)
    {
        for (int i = 0; i < _weapons.Count; i++)
        {
            if (i == index)
            {
                _weapons[i].SetActive(true);
            }
            else
            {
                _weapons[i].SetActive(false);
            }
        }
        transform.Find("root").GetComponent<Animator>().SetTrigger("drop");
    }

    private void Awake()
    {
        for (int i = 0; i < _weapons.Count; i++)
        {
            _weapons[i].SetActive(false);
        }
    }
}
