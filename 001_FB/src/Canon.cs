/*
 * Spawns copies of a projectile prefab at this object's position and rotation and pushes each one
 * with an impulse. Enabling starts a coroutine that fires m_playTime shots, waiting m_sleepTime
 * seconds after each, and disabling stops it. A 2D rigidbody is pushed along the local right axis
 * and a 3D one along the local forward axis, both scaled by m_launchIntensity.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 发射机
/// </summary>
public class Canon : MonoBehaviour
{
    [SerializeField]
    [Range(0, 100)]
    float m_launchIntensity;

    [SerializeField]
    [Range(0, 100)]
    int m_playTime = 3;

    [SerializeField]
    [Range(0, 1)]
    float m_sleepTime;

    [SerializeField]
    GameObject m_projectile;

    Coroutine m_fireCoroutine;

    void OnEnable()
    {
        // Because OnDisable stops the coroutine, each re-enable starts a full new volley from shot
        // zero.
        m_fireCoroutine = StartCoroutine(FireCoroutine());
    }

    IEnumerator FireCoroutine()
    {
        for (int i = 0; i < m_playTime; i++)
        {
            Fire();
            yield return new WaitForSeconds(m_sleepTime);
        }
    }

    void OnDisable()
    {
        if (m_fireCoroutine != null)
        {
            StopCoroutine(m_fireCoroutine);
            m_fireCoroutine = null;
        }
    }

    void Fire()
    {
        GameObject projectileObj = Instantiate(m_projectile, transform.position, transform.rotation);

        // Rigidbody2D is checked first. A projectile with neither body still spawns but gets no
        // force.
        if (projectileObj.GetComponent<Rigidbody2D>())
        {
            projectileObj.GetComponent<Rigidbody2D>().AddForce(transform.right * m_launchIntensity, ForceMode2D.Impulse);
        }
        else if (projectileObj.GetComponent<Rigidbody>())
        {
            projectileObj.GetComponent<Rigidbody>().AddForce(transform.forward * m_launchIntensity, ForceMode.Impulse);
        }
    }
}
