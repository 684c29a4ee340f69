// Stand-in for Behavior Designer's task types: only what TextWriter uses. No tree runner: the host
// calls OnStart once, then OnUpdate once a frame until it returns Success.
namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnReset() { }
        public T FindObjectOfType<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    }

    public abstract class Action : Task { }
}
