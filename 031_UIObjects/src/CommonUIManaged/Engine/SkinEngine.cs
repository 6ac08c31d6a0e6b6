/*
 * Reads one skin archive and turns its layout files into UIObject trees. The constructor opens the
 * zip only when the path exists, then loads Skin.xml and the strings of the asked language
 * (Strings.ENU.xml when that file is absent), and hands Skin.xml to the image, color, font and
 * style readers. For each layout element, a class of the same name is looked up first in the
 * skin's own assembly, then in the engine's, and each answer is cached. A skin that lacks a file,
 * a class or a string asks its parent skin, so a plug-in skin only needs what it overrides.
 * CreateSingleObjectFromFile builds the tree and calls Loaded on its root; it sizes the tree and
 * acquires device resources only once a device and a resize engine exist.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// One skin (.skn zip): Skin.xml holds its Bitmaps, Colors, Fonts and Controls (styles); Strings.&lt;LANG&gt;.xml
	/// its strings; every other .xml a layout whose elements are UIObject classes by name. What a plug-in's skin
	/// lacks is looked up in its parent skin.
	/// </summary>
	public class SkinEngine
	{
		private readonly string m_skinPath;
		private readonly SkinEngine m_parent;
		private readonly int m_iAssembly;
		private readonly System.Reflection.Assembly m_assembly;
		private readonly string m_language;
		private readonly ZipFile m_zipFile;
		private readonly XmlDocument m_skinDoc;
		/// <summary>
		/// Maps the id attribute of each top-level element in the strings file to that element's
		/// inner text.
		/// </summary>
		private readonly Hashtable m_strings = new Hashtable();
		/// <summary>
		/// Maps an element name to its UIObject type. A null result is cached too (ContainsKey is
		/// checked, not the value), so a name no assembly has is searched only once per skin.
		/// </summary>
		private readonly Hashtable m_types = new Hashtable();

		private readonly ImageReader m_image;
		private readonly ColorReader m_color;
		private readonly FontReader m_font;
		private readonly ControlStyleReader m_style;

		public SkinEngine(string szSkinPath, SkinEngine parent, int iAssembly, System.Reflection.Assembly assembly, string szLangID)
		{
			m_skinPath = szSkinPath;
			m_parent = parent;
			m_iAssembly = iAssembly;
			m_assembly = assembly;
			m_language = szLangID;

			// With no file, m_zipFile stays null and every LoadXml returns null, so this skin has
			// no documents and every lookup goes to its parent.
			if (File.Exists(szSkinPath))
				m_zipFile = new ZipFile(szSkinPath);

			m_skinDoc = LoadXml("Skin.xml");
			XmlDocument strings = LoadXml("Strings." + szLangID + ".xml");
			if (strings == null)
				strings = LoadXml("Strings.ENU.xml");
			if (strings != null && strings.DocumentElement != null)
			{
				foreach (XmlNode node in strings.DocumentElement.ChildNodes)
				{
					// Comments and text nodes are skipped, and elements without an id are ignored;
					// a later element with the same id overwrites the earlier one.
					XmlNode id = node.NodeType == XmlNodeType.Element ? node.Attributes.GetNamedItem("id") : null;
					if (id != null)
						m_strings[id.Value] = node.InnerText;
				}
			}

			// The readers get m_skinDoc even when it is null, and ResourceReader then keeps a null
			// root.
			m_image = new ImageReader(m_skinDoc, m_zipFile);
			m_color = new ColorReader(m_skinDoc);
			m_font = new FontReader(m_skinDoc);
			m_style = new ControlStyleReader(m_skinDoc);
		}

		public string SkinPath { get { return m_skinPath; } }
		public SkinEngine ParentSkin { get { return m_parent; } }
		public int AssemblyID { get { return m_iAssembly; } }
		public System.Reflection.Assembly Assembly { get { return m_assembly; } }
		public string Language { get { return m_language; } }
		public ZipFile Zip { get { return m_zipFile; } }
		public XmlDocument SkinDocument { get { return m_skinDoc; } }

		public ImageReader Image { get { return m_image; } }
		public ColorReader Color { get { return m_color; } }
		public FontReader Font { get { return m_font; } }
		public ControlStyleReader Style { get { return m_style; } }

		/// <summary>The skin's XML file of that name, or null.</summary>
		public XmlDocument LoadXml(string szFile)
		{
			if (m_zipFile == null)
				return null;
			ZipEntry entry = m_zipFile.GetEntry(szFile);
			if (entry == null)
				return null;
			XmlDocument doc = new XmlDocument();
			// The decompressed stream is disposed as soon as the document has been parsed; the
			// XmlDocument keeps no link to the zip.
			using (MemoryStream stream = m_zipFile.GetDecompressedFile(entry))
				doc.Load(stream);
			return doc;
		}

		/// <summary>The string of this key in the skin's language ("" when no skin has it).</summary>
		public string GetString(string szKey)
		{
			string s = m_strings[szKey] as string;
			if (s != null)
				return s;
			return m_parent != null ? m_parent.GetString(szKey) : "";
		}

		public bool HasString(string szKey)
		{
			// Checks only this skin's table, unlike GetString, which also searches the parents.
			return m_strings.ContainsKey(szKey);
		}

		/// <summary>Makes the UIObject the element names (the class of that name in the skin's own assembly, else the engine's) with its children.</summary>
		public UIObject ObjectFactory(UIObject parent, XmlNode node)
		{
			Type type = FindType(node.Name);
			if (type == null)
				return m_parent != null ? m_parent.ObjectFactoryFor(parent, node, m_iAssembly) : null;
			return Create(type, parent, node, m_iAssembly);
		}

		private UIObject ObjectFactoryFor(UIObject parent, XmlNode node, int iAssembly)
		{
			Type type = FindType(node.Name);
			if (type == null)
				return m_parent != null ? m_parent.ObjectFactoryFor(parent, node, iAssembly) : null;
			return Create(type, parent, node, iAssembly);
		}

		private static UIObject Create(Type type, UIObject parent, XmlNode node, int iAssembly)
		{
			UIObject obj;
			try
			{
				// Every layout class needs a public constructor taking (UIObject parent, XmlNode
				// node, int assembly); CreateInstance looks for exactly that signature.
				obj = (UIObject)Activator.CreateInstance(type, new object[] { parent, node, iAssembly });
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				// Rethrows the constructor's own exception instead of the reflection wrapper, so
				// callers see the real failure type.
				throw e.InnerException;
			}
			// Children are created only after the constructor has returned, so this object's
			// m_originalRect is already set when each child computes its place from it.
			obj.CreateChildren();
			return obj;
		}

		private Type FindType(string szName)
		{
			if (m_types.ContainsKey(szName))
				return m_types[szName] as Type;
			Type found = null;
			if (m_assembly != null)
				found = FindType(m_assembly, szName);
			if (found == null)
				found = FindType(typeof(UIObject).Assembly, szName);
			m_types[szName] = found;
			return found;
		}

		private static Type FindType(System.Reflection.Assembly assembly, string szName)
		{
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (System.Reflection.ReflectionTypeLoadException e)
			{
				// When some types fail to load, the types that did load are still searched; the
				// failed ones appear as null entries, which the loop skips.
				types = e.Types;
			}
			foreach (Type t in types)
			{
				// Matches either the short or the full name. Only concrete UIObject subclasses
				// count, and the first match in GetTypes order wins.
				if (t != null && (t.Name == szName || t.FullName == szName) && typeof(UIObject).IsAssignableFrom(t) && !t.IsAbstract)
					return t;
			}
			return null;
		}

		/// <summary>Makes the layout file's tree, lets it load, places it in the window and adds it to the parent's children.</summary>
		public UIObject CreateObjectFromFile(UIObject parent, string szXmlFile)
		{
			UIObject obj = CreateSingleObjectFromFile(parent, szXmlFile);
			if (obj != null && parent != null)
			{
				// An existing child with the same ID is replaced and the new tree goes to the end
				// of the children, so it is drawn on top.
				if (parent.m_children.Contains(obj.ID))
					parent.m_children.Remove(obj.ID);
				parent.m_children.Add(obj.ID, obj);
			}
			return obj;
		}

		/// <summary>Makes the layout file's tree without adding it to the parent's children.</summary>
		public UIObject CreateSingleObjectFromFile(UIObject parent, string szXmlFile)
		{
			XmlDocument doc = LoadXml(szXmlFile);
			if (doc == null)
				return m_parent != null ? m_parent.CreateSingleObjectFromFile(parent, szXmlFile) : null;
			UIObject obj = ObjectFactory(parent, doc.DocumentElement);
			if (obj == null)
				return null;
			// Loaded runs on the root only here; its descendants already ran Loaded in
			// DoChildrenCreate.
			obj.XMLFileName = szXmlFile;
			obj.Loaded();
			ResourceManager rm = ResourceManager.theResourceManager;
			if (D3DApp.theApp != null && D3DApp.theApp.theDevice != null && rm != null && rm.ResizeEngine != null)
			{
				obj.ResizeRelative(rm.ResizeEngine);
				obj.AcquireUIResource();
			}
			return obj;
		}

		public void Close()
		{
			if (m_zipFile != null)
				m_zipFile.Close();
		}
	}
}
