using UnityEngine;

public class MessageNotification : MonoBehaviour {

    public int StorageCapacity;
    public int ProductionPerHour;
    public float CurrentlyProduced;
}
