using System;
using System.Collections.Generic;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods
{
	/// <summary>
	/// Data of a <see cref="MethodCollectionChanged"/> event: the user image layers whose methods changed.
	/// </summary>
	public class MethodCollectionChangedArgs : EventArgs
	{
		public MethodCollectionChangedArgs(IEnumerable<TemplateUserImageInfo> userImages)
		{
			this.UserImages = userImages;
		}

		public IEnumerable<TemplateUserImageInfo> UserImages { get; }
	}
}
