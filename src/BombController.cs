/*
 * Bullet variant that applies the usual BulletController damage and then plays a bomb sound and
 * leaves a one-second explosion effect at the struck enemy's position.
 */
using UnityEngine;

public class BombController : BulletController
{
    public GameObject ExplosionObj;

    public override void TakeDamageEnemy(BaseHealth _healthEnemy, Collider2D _col)
    {
        base.TakeDamageEnemy(_healthEnemy, _col);
        SpawnExplosion(_col);
    }
    void SpawnExplosion(Collider2D _col)
    {
        AudioManager.Instance.PlayBombAudio();
        GameObject vfxClone = Instantiate(ExplosionObj, _col.gameObject.transform.position, transform.rotation);
        Destroy(vfxClone, 1f);
    }
}
