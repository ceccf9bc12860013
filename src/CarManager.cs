using System;
using UnityEngine;

public class CarManager : MonoBehaviour
{
    /// <summary>
    /// The scripts of one car that the game talks to, taken from the car's root object.
    /// </summary>
    [Serializable]
    public class Car
    {
        public RCC_EnterExitCar enterExit;
        public RCC_CarControllerV3 controller;
        public CarBehaviour behaviour;

        public Car(GameObject car)
        {
            enterExit = car.GetComponent<RCC_EnterExitCar>();
            controller = car.GetComponent<RCC_CarControllerV3>();
            behaviour = car.GetComponent<CarBehaviour>();
        }
    }
}
