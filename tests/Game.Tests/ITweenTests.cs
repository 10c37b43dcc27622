using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The iTween stand-in: MoveTo moves over its time and sends oncomplete to the named target.
[Collection("Host")]
public class ITweenTests
{
    class Receiver : MonoBehaviour
    {
        public int done;
        void OnMoved() { done++; }
    }

    [Fact]
    public void MoveToReachesPositionAndSendsOnComplete()
    {
        Host.Reset();
        var mover = new GameObject("mover");
        var receiver = new GameObject("receiver").AddComponent<Receiver>();
        iTween.MoveTo(mover, iTween.Hash("position", new Vector3(10f, 0f, 0f), "time", 1f,
            "easetype", iTween.EaseType.linear, "onComplete", "OnMoved", "oncompletetarget", receiver.gameObject));

        Host.Step(0.5f);
        Assert.True((mover.transform.position - new Vector3(5f, 0f, 0f)).sqrMagnitude < 1e-6f);
        Assert.Equal(0, receiver.done);

        Host.Step(0.6f);
        Assert.True((mover.transform.position - new Vector3(10f, 0f, 0f)).sqrMagnitude < 1e-6f);
        Assert.Equal(1, receiver.done);
        Assert.Null(mover.GetComponent<iTween>());
    }
}
