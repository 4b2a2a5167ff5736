/*
 * Holds static stream-cache settings set by the static constructor and provides ReadAll, which
 * loads a stream's remaining content into a byte array.
 */
using System;
using System.IO;

namespace Core {
	sealed class StreamCache {
		private static MemoryStream _HeaderStream;
		private static MemoryStream _DataStream;
		private static Object _SyncRoot;
		private static int _HeaderSize;
		private static int _DataSize;

		/// <summary>
		/// Инициализация.
		/// </summary>
		static StreamCache() {
			_HeaderStream=null;
			_DataStream=null;
			_SyncRoot=new Object();
			_HeaderSize=299936;
			_DataSize=634880;
		}

		/// <summary>
		/// Читает поток целиком.
		/// </summary>
		public static byte[] ReadAll(Stream stream) {
			MemoryStream buffer=new MemoryStream();
			// CopyTo reads from the stream's current position, so bytes before it are not included
			// in the result.
			stream.CopyTo(buffer);
			return buffer.ToArray();
		}
	}
}
