using UnityEngine;

namespace I2.Loc
{
//	Part 1 of 2.  This must be attached to the same GameObject as the Localize component
	public class CallbackNotification : MonoBehaviour
	{
		#region Part 2 of 2 - This could be in a different class or script. 
		/// <summary>
		/// Replaces the {PLAYER_COLOR} placeholder with the translated "Color/Red" term. Empty or
		/// null translations are left untouched.
		/// </summary>
		public void OnModifyLocalization()
		{
			if (string.IsNullOrEmpty(Localize.MainTranslation))
				return;
			
			string translatedColor = LocalizationManager.GetTranslation("Color/Red");

			Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", translatedColor);
		}
		#endregion
	}
}
