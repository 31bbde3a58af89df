// Small working stand-in for the commercial Lassalle.Flow AddFlow diagram control,
// written from this project's calls: the undo/redo manager, whose only setting is stored.
namespace Lassalle.Flow
{
    public class TaskManager
    {
        public bool CanUndoRedo { get; set; }
    }
}
