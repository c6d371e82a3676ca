// Stand-in for the host's managed side: the dispatcher it hands the layer, a plain queue that runs
// what was posted when the host (a test or the example) asks it to.
using Galmeria.CadInterop;

namespace StandInCad;

internal sealed class QueueDispatcher : IGalmeriaDispatcher
{
    private readonly Queue<(Action Action, TaskCompletionSource Done)> m_queue = new();

    public Task InvokeAsync(Action action)
    {
        var done = new TaskCompletionSource();
        m_queue.Enqueue((action, done));
        return done.Task;
    }

    public void RunAll()
    {
        while (m_queue.TryDequeue(out var item))
        {
            try
            {
                item.Action();
                item.Done.SetResult();
            }
            catch (Exception e)
            {
                item.Done.SetException(e);
            }
        }
    }
}
