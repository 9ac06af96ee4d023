namespace LANRIZO.Properties
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("LANRIZO.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static System.Drawing.Bitmap ArrowUp
		{
			get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ArrowUp"))); }
		}

		internal static System.Drawing.Bitmap ArrowDown
		{
			get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ArrowDown"))); }
		}
	}
}
