/*
 * Reports the player or car entering and leaving one water volume to the DrowningController on
 * this object or a parent, as underwater or surface depending on type. Entry sends true and exit
 * sends false, and the controller drops car-layer reports while the player is on foot.
 */
using System;
using UnityEngine;

public class DrowningTrigger : ColliderTrigger
{
    public enum Type
    {
        UnderWater, Surface
    }

    public Type type = Type.UnderWater;
    DrowningController controller;

    protected override void Awake()
    {
        base.Awake();
        // The controller is looked up once in Awake, so the trigger must already sit under a
        // DrowningController when it wakes. The layer masks read in the callbacks come from that
        // controller.
        controller = GetComponentInParent<DrowningController>();
    }

    protected override void OnTriggerEnter(Collider c)
    {
        base.OnTriggerEnter(c);

        if (Utilities.IsMaskContainsLayer(controller.playerLayer, c.gameObject.layer)
            || Utilities.IsMaskContainsLayer(controller.carLayer, c.gameObject.layer))
        {
            switch (type)
            {
                case Type.Surface:
                    controller.OnPlayerAboveWater(true, c);
                    break;
                case Type.UnderWater:
                    controller.OnPlayerUnderWater(true, c);
                    break;
            }
        }
    }

    protected override void OnTriggerExit(Collider c)
    {
        base.OnTriggerExit(c);

        if (Utilities.IsMaskContainsLayer(controller.playerLayer, c.gameObject.layer)
            || Utilities.IsMaskContainsLayer(controller.carLayer, c.gameObject.layer))
        {
            switch (type)
            {
                case Type.Surface:
                    controller.OnPlayerAboveWater(false, c);
                    break;
                case Type.UnderWater:
                    controller.OnPlayerUnderWater(false, c);
                    break;
            }
        }
    }
}
