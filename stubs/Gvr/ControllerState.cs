// Stand-in for the Google VR SDK's controller state, which the scripts only name as a parameter
// type; nothing reads a member of it.
namespace Gvr.Internal {
	public class ControllerState { }
}
