/*
 * Converts an object graph to a byte array and back with BinaryFormatter through an in-memory
 * stream. The two methods are inverses of each other, and null maps to null in both directions.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Вспомогательный класс для сериализации объектов
  /// </summary>
  public static class SerializeHelper
  {
    /// <summary>
    /// Сериализует объект 
    /// </summary>
    /// <param name="graph">Объект, который требуется сериализовать</param>
    /// <returns>Массив байтов сериализованного объекта</returns>
    public static byte[] Serialize(object graph)
    {
      if (graph == null)
      {
        return null;
      }

      byte[] result;
      BinaryFormatter bf = new BinaryFormatter();
      using (MemoryStream tempStream = new MemoryStream())
      {
        // Every object in the graph must be serializable, as Property<T> is through its
        // Serializable attribute; otherwise BinaryFormatter throws SerializationException.
        bf.Serialize(tempStream, graph);
        tempStream.Seek(0, SeekOrigin.Begin);
        result = tempStream.ToArray();
      }
      return result;
    }

    /// <summary>
    /// Десериализует объект
    /// </summary>
    /// <param name="buffer">Массив байтов, содерщащих сериализованный объект</param>
    /// <returns>Десериализованный объект</returns>
    public static object Deserialize(byte[] buffer)
    {
      if (buffer == null)
      {
        return null;
      }
      object result;
      using (MemoryStream tempStream = new MemoryStream(buffer))
      {
        BinaryFormatter bf = new BinaryFormatter();
        // The buffer must hold data produced by Serialize, and the caller must cast the returned
        // object to its type.
        result = bf.Deserialize(tempStream);
      }
      return result;
    }
  }
}
