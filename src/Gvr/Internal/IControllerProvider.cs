/*
 * Internal contract to pause, resume, and fill a given controller state.
 */
namespace Gvr.Internal {
	internal interface IControllerProvider {
		void OnPause();

		void OnResume();

		void ReadState(ControllerState outState);
	}
}
