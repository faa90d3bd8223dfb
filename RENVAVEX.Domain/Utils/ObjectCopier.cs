/*
 * Makes a deep copy by writing the object with DataContractSerializer into a memory stream and
 * reading it back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace RENVAVEX.Domain.Utils
{
    public static class ObjectCopier
    {
        public static T Clone<T>(T source)
        {
            // The serializable check runs first, so even a null source of a type without the
            // serializable mark throws ArgumentException.
            if (!typeof (T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            var serializer = new DataContractSerializer(typeof(T));
            Stream stream = new MemoryStream();
            using (stream)
            {
                serializer.WriteObject(stream, source);
                stream.Seek(0, SeekOrigin.Begin);
                return (T) serializer.ReadObject(stream);
            }
        }
    }
}
