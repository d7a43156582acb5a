using UnityEngine;

/// <summary>
/// Runs the production of the producing structures, whose notifications it holds by
/// productionListIndex.
/// </summary>
public class ResourceGenerator : MonoBehaviour {

    public MessageNotification[] notifications;

    void Update()
    {
        foreach (MessageNotification notification in notifications)
        {
            notification.CurrentlyProduced = System.Math.Min(notification.StorageCapacity,
                notification.CurrentlyProduced + notification.ProductionPerHour * Time.deltaTime / 3600f);
        }
    }

    public void FinishNow(int structureIndex, int productionListIndex)
    {
        notifications[productionListIndex].CurrentlyProduced = notifications[productionListIndex].StorageCapacity;
    }
}
