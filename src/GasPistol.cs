/*
 * Keeps an interactive pistol on a rope frozen until it is used. Enabling it makes the body
 * kinematic, turns off its own and the rope's colliders and shows the thumb. Interact hands it to
 * physics with the colliders on and hides the thumb, and Hide deactivates the object after a
 * randomized delay.
 */
using UnityEngine;

public class GasPistol : InteractiveObject
{
    Rigidbody rigidbody;
    UltimateRope rope;
    Collider collider;
    Collider[] ropeColliders = new Collider[0];

    [Header("Gas pistol")]
    public float lifeTime = 5;

    InteractiveThumb thumb;

    void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
        rope = GetComponentInChildren<UltimateRope>();
        collider = GetComponent<Collider>();
        ropeColliders = rope.GetComponentsInChildren<Collider>();
        thumb = GetComponentInChildren<InteractiveThumb>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        rigidbody.isKinematic = true;
        SetCollidersEnabled(false);

        thumb.gameObject.SetActive(true);
    }

    public override void Interact()
    {
        base.Interact();
        rigidbody.isKinematic = false;
        SetCollidersEnabled(true);

        thumb.gameObject.SetActive(false);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        StopAllCoroutines();
    }

    void SetCollidersEnabled(bool value)
    {
        collider.enabled = value;
        foreach (var c in ropeColliders)
            c.enabled = value;
    }

    public void Hide()
    {
        CoroutineUtility.Do(this, () =>
        {
            // The delay is lifeTime plus or minus up to a quarter of it; for example, lifeTime 5
            // gives 3.75 to 6.25 seconds.
            gameObject.SetActive(false);
        }, lifeTime + Random.Range(-lifeTime / 4, lifeTime / 4));
    }

    public void Reset()
    {
        StopAllCoroutines();
    }
}
