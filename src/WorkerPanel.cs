/*
 * Passes its worker type to all six child UI components, so they all act for the same worker.
 */
using UnityEngine;

public class WorkerPanel : MonoBehaviour
{
    public ActionButton actionButton;
    public LeftButton leftButton;
    public RightButton rightButton;
    public ProgressBar progressBar;
    public ProgressMessage progressMessage;
    public SelectionButton selectionButton;


    /// <summary>
    /// WorkerLayout calls this right after instantiating the panel. Any of the six fields left
    /// unassigned on the prefab makes its call fail.
    /// </summary>
    public void Initialize(WorkerType workerType)
    {
        actionButton.Initialize(workerType);
        leftButton.Initialize(workerType);
        rightButton.Initialize(workerType);
        progressBar.Initialize(workerType);
        progressMessage.Initialize(workerType);
        selectionButton.Initialize(workerType);
    }
}
