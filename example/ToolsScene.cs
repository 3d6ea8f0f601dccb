// The AR scene's tools (TakePicture sits on the scene's "Takepicture" object): the
// screen recorder, the gyro camera mode, the panel that hides the model, and the small helpers.
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static class ToolsScene
	{
		public static GameObject Build()
		{
			GameObject tools = Obj("Tools", null);
			Obj("ShareREC", tools).AddComponent<ShareRECControl>();

			// The model and its plane, which the panel's first button hides.
			GameObject model = Obj("Model", tools);
			model.AddComponent<MeshRenderer>();
			model.AddComponent<SetRenderQueue>().Queue = 3000;
			model.AddComponent<animator>();
			UIManager panel = Obj("Panel", tools).AddComponent<UIManager>();
			panel.moxing = model;
			panel.plane = Obj("Plane", tools);

			// Gyro mode: hidden at start (Hide comes first), shown by its button; log prints its transform.
			GameObject gyro = Obj("GyroMode", tools);
			Hide hide = gyro.AddComponent<Hide>();
			gyro.AddComponent<GyroAvailable>();
			gyro.AddComponent<log>();
			Obj("GyroButton", tools).AddComponent<Button>().onClick.AddListener(() => hide.IsHide(true));
			return tools;
		}
	}
}
