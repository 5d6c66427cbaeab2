/*
 * Base class for objects stored as XML files. Save writes a root element named after the runtime
 * type and lets the subclass fill it through SaveXmlInstance. Load reads a file and asks a factory
 * delegate for an object for each non-empty element. It then hands that element's subtree to the
 * object, which calls LoadXmlInstance for each element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace AmazonCheck {
	public abstract class XMLSerializable {
		#region 保存

		public void Save(string path) {
			// Writes to the path plus an underscore and replaces the target only after the write
			// succeeds. A failed save deletes the partial temp file, leaves the old file in place
			// and rethrows as an Exception carrying the original message.
			string tempFile = path + "_";
			try {
				using (FileStream fileStream = new FileStream(tempFile, FileMode.Create)) {
					XmlTextWriter writer = null;
					try {
						writer = new XmlTextWriter(fileStream, Encoding.UTF8);
						writer.WriteStartDocument(true);
						Save(writer);
						writer.WriteEndDocument();
					} finally {
						//XmlWriter.Close() は、開かれているすべての要素および属性タグを自動的
						//に閉じて、基になってる StreamWriter/XmlTextWriter を閉じます。
						if (writer != null) {
							writer.Close();
						}
					}
				}
			} catch (Exception e) {
				if (File.Exists(tempFile)) {
					File.Delete(tempFile);
				}
				throw new Exception("リクエストの保存に失敗しました｡\n" + e.Message);
			}
			if (File.Exists(path)) {
				File.Delete(path);
			}
			File.Move(tempFile, path);
		}

		public void Save(XmlWriter writer) {
			writer.WriteStartElement(GetType().Name);
			SaveXmlInstance(writer);
			writer.WriteEndElement();
		}

		public abstract void SaveXmlInstance(XmlWriter writer);
		#endregion

		#region 読み込み
		/// <summary>
		/// Reads the whole file into memory first. Returns the first object created, or null when
		/// the file is missing, longer than int.MaxValue bytes, or produced no object. Other
		/// exceptions propagate.
		/// </summary>
		public static XMLSerializable Load( string path, XMLCreateHandler handler ){
			try{
				byte[] data;
				using( FileStream fileStream = new FileStream( path, FileMode.Open, FileAccess.Read ) ){
					//32bit で扱えないデータサイズのときはエラーにする
					if( fileStream.Length > int.MaxValue ){
						throw new FileSizeException();
					}
					data = new byte[fileStream.Length];
					fileStream.Read( data, 0, (int)fileStream.Length );
				}
				using( MemoryStream memoryStream = new MemoryStream( data ) ){
					XmlTextReader reader = null;
					try{
						reader = new XmlTextReader( memoryStream );
						// A null XmlResolver keeps the reader from resolving external references
						// such as DTDs.
						reader.XmlResolver = null;
						XMLSerializable[] serializables = Load( reader, handler );
						XMLSerializable serializable = null;
						if( serializables != null && serializables.Length > 0 ){
							serializable = serializables[0];
						}
						if( serializable != null ){
							return serializable;
						}
					}finally{
						//XmlReader.Read() で Document末まで読み取った場合はClose()の必要はないけれど 一応Close()するようにした。
						if( reader != null ){
							reader.Close();
						}
					}
				}
			}catch( FileSizeException ){
			}catch( FileNotFoundException ){
			}
			return null;
			}
		/// <summary>指定された XmlReader から、XML ドキュメントを読み込みます｡</summary>
		/// <param name="reader">指定した XmlReader</param>
		/// <param name="handler">XMLSerializable を継承した型のインスタンスを生成するメソッドを表すデリゲート</param>
		/// <returns>読み込まれた XMLSerializable の配列を返します｡</returns>
		public static XMLSerializable[] Load(XmlReader reader, XMLCreateHandler handler) {
			List<XMLSerializable> serializables = new List<XMLSerializable>();
			while (reader.Read()) {
				if (reader.NodeType == XmlNodeType.Element) {
					if (!reader.IsEmptyElement) {
						// When the handler returns null the loop keeps reading, so that element's
						// children are offered to the handler in turn.
						XMLSerializable serializable = handler(reader);
						if (serializable != null) {
							serializables.Add(serializable);
							using (XmlReader subTreeReader = reader.ReadSubtree()) {
								serializable.PreLoadXmlInstance(subTreeReader);
							}
						}
					}
				}
			}
			return serializables.ToArray();
		}

		/// <summary>指定された XmlReader から、XML ドキュメントを読み込みます｡</summary>
		/// <param name="reader">指定した XmlReader</param>
		public virtual void PreLoadXmlInstance(XmlReader reader) {
			// The first Read on a subtree reader lands on its root element, so LoadXmlInstance is
			// called for the root and for each non-empty element below it. Self-closing elements
			// never reach it.
			while (reader.Read()) {
				if (reader.NodeType == XmlNodeType.Element) {
					if (!reader.IsEmptyElement) {
						LoadXmlInstance(reader);
					}
				}
			}
		}

		public abstract void LoadXmlInstance(XmlReader reader);

		public delegate XMLSerializable XMLCreateHandler( XmlReader reader );
		public class FileSizeException : Exception{}
		#endregion
	}
}
