/*
 * On start, adds one upgrade column under this panel for each worker type and tells the column its
 * type.
 */
using UnityEngine;

public class UpgradePanel : MonoBehaviour
{
    public GameObject upgradeColumnPrefab;

    void Start()
    {
        foreach (WorkerType workerType in System.Enum.GetValues(typeof(WorkerType)))
        {
            var upgradeColumn = Instantiate(upgradeColumnPrefab);
            // Passing false keeps the prefab's local layout under the panel.
            upgradeColumn.transform.SetParent(transform, false);

            upgradeColumn.GetComponent<UpgradeColumn>().Initialize(workerType);
        }
    }
}
