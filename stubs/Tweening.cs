// Stand-in for DG.Tweening: WorldSelection.cs names the namespace and uses nothing of it.
namespace DG.Tweening { }
