/*
 * Defines the print wizard container, which adds nothing to the base wizard except forcing a
 * garbage collection before the base teardown runs.
 */
using System;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

using System.Xml;



namespace PrintWizard
{

	public class PrintWizard : Wizard
	{
		public PrintWizard(UIObject parent, XmlNode node,int iAssembly)
			: base(parent, node, iAssembly)
		{
		}

		protected override void Destroy()
		{
			// free up memory
			GC.Collect();
			base.Destroy();
		}

		#region Public Overrides
		public override void Loaded()
		{
			base.Loaded();
		}
		#endregion
	}
 }
