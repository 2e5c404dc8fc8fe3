/*
 * Drops a random material for a zombie type. Init picks an id, shows its icon and adds one to the
 * stored count. A coroutine then flings the object upward and returns it to the effect pool after
 * about 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class MaterialDropCtrl : BaseUI
{
    private Rigidbody2D rigid;
    private void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }
    public void Init(Zombie_Type zombieType)
    {
        // Random.Range with ints excludes the upper bound, so each type maps to three ids: type 2
        // gives 4, 5 or 6.
        int materialId = Random.Range((int)zombieType * 3 - 2, (int)zombieType * 3 + 1);
        this["icon"].Set("material" + materialId);

        DyMaterial m = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(materialId);
        if (m == null)
        {
            m = new DyMaterial();
            m.st_id = materialId;
            // The count is incremented before Insert, so a first drop stores one more than
            // DyMaterial's default num.
            m.num++;
            MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Insert(m);
        }
        else
        {
            m.num++;
            MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Update(m);
        }
        StartCoroutine(MaterialAnimation());
    }
    IEnumerator MaterialAnimation()
    {
        rigid.isKinematic = false;
        rigid.gravityScale = 0;
        rigid.AddForce(new Vector2(Random.Range(-15f, 15f), Random.Range(50f, 100f)));
        yield return new WaitForSeconds(0.01f);
        rigid.gravityScale = 0.5f;
        yield return new WaitForSeconds(1.5f);
        rigid.isKinematic = true;
        GameObjectPool.ShareInstance.effectSpawnPool.Despawn(this.transform);
    }
}
