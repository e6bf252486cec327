/*
 * Turns the level held by TuffLevel.Instance into an XmlDocument, writes it to disk, and reads
 * level files and vectors back. GetLevelXml builds a root "level" element with bounds, start
 * position and tileset. It then calls SavePlatforms, SaveEnemies and SaveCollectibles, and each of
 * these appends a container element with a count attribute and one child per object. Positions and
 * sizes are divided by VariablesToFiddleWith.blockSize, so the file stores block units rather than
 * world units. GetVector2ByName and ElementToVector2 read back the x/y layout that AddVector2
 * writes.
 */
using System.Xml;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using System.IO;
using System.Collections.Generic;
using Sce.PlayStation.Core.Imaging;

namespace Tuffy
{
	public class LevelData
	{
		public LevelData ()
		{
		}

		/// <summary>
		/// FileMode.Create overwrites any existing /Documents/&lt;levelName&gt;.level. The built
		/// document is returned so the caller can use it without reloading the file.
		/// </summary>
		public static XmlDocument OutputCurrentLevel(string levelName)
		{
			//get the current level XML
			XmlDocument doc = GetLevelXml ();

			FileStream file = new FileStream ("/Documents/" + levelName + ".level", FileMode.Create);
			XmlWriterSettings writeSettings = new XmlWriterSettings();
			// The output has no XML declaration, and the indentation only makes it readable.
			writeSettings.OmitXmlDeclaration = true;
			writeSettings.Indent = true;

			XmlWriter writer = XmlWriter.Create(file, writeSettings);

			doc.WriteTo (writer);
			doc.Normalize();

			// The writer is closed before the stream so its buffered output is flushed into the
			// file. XmlWriter.Create does not close the stream by default, so file.Close is still
			// needed.
			writer.Close ();
			file.Close ();

			return doc;
		}

		/// <summary>
		/// Runs the same write sequence as OutputCurrentLevel, but the target is the fixed
		/// permanentLvlPath and nothing is returned.
		/// </summary>
		public static void SaveToPermaLvl()
		{
			XmlDocument doc = GetLevelXml ();

			FileStream file = new FileStream (VariablesToFiddleWith.permanentLvlPath, FileMode.Create);
			XmlWriterSettings writeSettings = new XmlWriterSettings();
			writeSettings.OmitXmlDeclaration = true;
			writeSettings.Indent = true;

			XmlWriter writer = XmlWriter.Create(file, writeSettings);

			doc.WriteTo (writer);
			doc.Normalize();

			writer.Close ();
			file.Close ();
		}

		public static XmlDocument GetLevelXml()
		{
			XmlDocument levelDoc = new XmlDocument ();
			XmlElement levelNode = levelDoc.CreateElement ("level");
			levelDoc.AppendChild (levelNode);

			// Each bound is stored in block units. For example, a Ceiling of 640 with a blockSize
			// of 32 is written as top="20".
			AddAttribute ("top", TuffLevel.Instance.Ceiling/VariablesToFiddleWith.blockSize, levelNode);
			AddAttribute ("bottom", TuffLevel.Instance.Floor/VariablesToFiddleWith.blockSize, levelNode);
			AddAttribute ("left", TuffLevel.Instance.Left/VariablesToFiddleWith.blockSize, levelNode);
			AddAttribute ("right", TuffLevel.Instance.Right/VariablesToFiddleWith.blockSize, levelNode);

			AddVector2("startPos", TuffLevel.playerStartPosition/VariablesToFiddleWith.blockSize, levelNode);
			AddAttribute ("tileset", TuffLevel.Instance.tileset, levelNode);

			SavePlatforms (levelNode);
			SaveEnemies (levelNode);
			SaveCollectibles (levelNode);

			return levelDoc;
		}

		/// <summary>
		/// The value is stored through ToString, so val must not be null. Numbers are formatted
		/// with the current culture, which is the same culture float.Parse uses in
		/// ElementToVector2.
		/// </summary>
		public static XmlAttribute AddAttribute(string name, object val, XmlNode node)
		{
			XmlAttribute attribute = node.OwnerDocument.CreateAttribute (name);
			attribute.InnerText = val.ToString ();
			node.Attributes.Append (attribute);
			return attribute;
		}

		public static XmlElement AddElement(string name, XmlNode node)
		{
			XmlElement element = node.OwnerDocument.CreateElement(name);
			node.AppendChild (element);
			return element;
		}

		public static void SavePlatforms(XmlNode node)
		{
			XmlNode platformsElement = node.OwnerDocument.CreateElement ("platforms");
			node.AppendChild (platformsElement);

			// The count comes from the geometry's object count, but only colliders whose game
			// object has a LevelBlock get a child element, so the two numbers can differ.
			XmlAttribute attribute = node.OwnerDocument.CreateAttribute ("count");
			attribute.InnerText = TuffLevel.Instance.staticGeometry.GetObjectCount ().ToString ();

			platformsElement.Attributes.Append (attribute);

			List<Collider> platformList = TuffLevel.Instance.staticGeometry.PlatformList ();

			foreach(Collider collider in platformList)
			{
				LevelBlock block = collider.gameObject.GetComponent<LevelBlock>();
				if(block != null)
				{
					SavePlatform (block, platformsElement);
				}
			}
		}

		public static void SaveEnemies(XmlNode node)
		{
			XmlNode enemiesElement = node.OwnerDocument.CreateElement ("enemies");
			node.AppendChild (enemiesElement);

			XmlAttribute attribute = node.OwnerDocument.CreateAttribute ("count");
			attribute.InnerText = TuffLevel.Instance.Enemies.Count.ToString();

			enemiesElement.Attributes.Append (attribute);

			foreach(Enemy e in TuffLevel.Instance.Enemies)
			{
				SaveEnemy (e, enemiesElement);
			}
		}

		public static void SaveCollectibles(XmlNode node)
		{
			XmlNode collectiblesElement = node.OwnerDocument.CreateElement ("collectibles");
			node.AppendChild (collectiblesElement);

			XmlAttribute attribute = node.OwnerDocument.CreateAttribute ("count");
			attribute.InnerText = TuffLevel.Instance.Collectibles.Count.ToString();

			collectiblesElement.Attributes.Append (attribute);

			foreach(Collectible collectible in TuffLevel.Instance.Collectibles)
			{
				SaveCollectible (collectible, collectiblesElement);
			}
		}

		public static XmlElement SavePlatform(LevelBlock platform, XmlNode node)
		{
			// "S" appears twice, as the size child element and as the spring flag attribute. XML
			// keeps element and attribute names apart, so they do not clash.
			XmlElement platformElement = AddElement ("platform", node);

			AddVector2 ("P", platform.gameObject.Position/VariablesToFiddleWith.blockSize, platformElement);
			AddVector2 ("S", platform.gameObject.GetComponent<Collider>().Size()/VariablesToFiddleWith.blockSize, platformElement);
			// Each flag is written as "1" or "0".
			AddAttribute ("G", (platform.goalBlock ? "1" : "0"), platformElement);
			AddAttribute ("D", (platform.deathBlock ? "1" : "0"), platformElement);
			AddAttribute ("S", (platform.springBlock ? "1" : "0"), platformElement);
			AddAttribute ("St", (platform.sticker ? "1" : "0"), platformElement);
			AddAttribute ("texture", platform.textureName, platformElement);
			return platformElement;
		}

		public static XmlElement SaveEnemy(Enemy enemy, XmlNode node)
		{
			XmlElement enemyElement = AddElement ("enemy", node);

			AddVector2 ("P", enemy.gameObject.Position / VariablesToFiddleWith.blockSize, enemyElement);
			// V and D are written only when F is "1", so a reader has to treat their absence as a
			// non-flying enemy.
			AddAttribute ("F", (enemy is FlyingEnemy ? "1" : "0"), enemyElement);
			if(enemy is FlyingEnemy)
			{
				FlyingEnemy fe = enemy as FlyingEnemy;
				AddAttribute ("V", (fe.VerticalFlyer ? "1" : "0"), enemyElement);
				AddAttribute("D", fe.FlightDistance.ToString(), enemyElement);
			}

			return enemyElement;
		}

		public static XmlElement SaveCollectible(Collectible collectible, XmlNode node)
		{
			XmlElement colElement = AddElement ("collectible", node);

			AddVector2 ("P", collectible.gameObject.Position/VariablesToFiddleWith.blockSize, colElement);

			return colElement;
		}

		public static XmlElement AddVector2(string name, Vector2 v2, XmlNode node)
		{
			XmlElement v2El = node.OwnerDocument.CreateElement (name);
			AddAttribute ("x", v2.X, v2El);
			AddAttribute ("y", v2.Y, v2El);
			node.AppendChild (v2El);

			return v2El;
		}

		/// <summary>
		/// GetElementsByTagName searches all descendants in document order. Calling this on the
		/// root with "P" would return the first platform's position, so call it on the element that
		/// directly holds the vector.
		/// </summary>
		public static Vector2 GetVector2ByName(string name, XmlElement element)
		{
			return ElementToVector2(element.GetElementsByTagName(name)[0] as XmlElement);
		}

		public static Vector2 ElementToVector2(XmlElement element)
		{
			// If the attribute is missing, float.Parse throws.
			float x = float.Parse (element.GetAttribute ("x"));
			float y = float.Parse (element.GetAttribute ("y"));

			return new Vector2 (x, y);
		}

		public static XmlDocument GetLevelDoc(string path)
		{
			XmlDocument levelDoc = new XmlDocument ();
			// With no resolver, Load does not fetch external DTDs or entities that the file refers
			// to.
			levelDoc.XmlResolver = null;
			levelDoc.Load (path);

			return levelDoc;
		}
	}
}
