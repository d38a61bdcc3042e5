/*
 * Raises UGSInitComplete with true once, on the first Update; listeners must subscribe before
 * then, since Start does no work.
 */
using UnityEngine;
using UnityEngine.Events;

public class UGSInit : MonoBehaviour
{
    private bool dispatched = false;
    public event UnityAction<bool> UGSInitComplete;
    public async void Start()
    {
    }

    private void Update()
    {
        if (!dispatched)
        {
            dispatched = true;
            UGSInitComplete?.Invoke(true);
        }
    }
}
