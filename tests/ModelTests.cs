/*
 * Checks that every MP.Model record survives a BinaryFormatter round trip with all its public
 * properties set, and that a new user starts with U_State true. SampleValue builds each property's
 * value from the property's name. Calling it again after deserializing yields an equal value to
 * compare against.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using MP.Model;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        /// <summary>
        /// A value for each property type the records use, none of them the type's default.
        /// </summary>
        static object SampleValue(PropertyInfo property)
        {
            Type type = property.PropertyType;
            if (type == typeof(string)) return property.Name + " text";
            // Values follow the name's length, so a property named FD_ID (5 letters) gets 45, 5.5
            // or 5 January 2020 08:30:15. The length is used as the day, so a DateTime? property
            // named with more than 31 letters would make the DateTime constructor throw.
            if (type == typeof(int) || type == typeof(int?)) return property.Name.Length + 40;
            if (type == typeof(double?)) return property.Name.Length + 0.5;
            if (type == typeof(DateTime?)) return new DateTime(2020, 1, property.Name.Length, 8, 30, 15);
            // false differs from what a new MP_FILE_User holds in U_State, as the last test shows.
            if (type == typeof(bool)) return false;
            if (type == typeof(byte[])) return new byte[] { 0, 1, 254, 255, (byte)property.Name.Length };
            // A property of any other type stops the test here instead of passing unchecked.
            throw new NotSupportedException(property.Name + " has type " + type);
        }

        [Theory]
        [InlineData(typeof(MP_FILE_Company))]
        [InlineData(typeof(MP_FILE_FieldDefined))]
        [InlineData(typeof(MP_FILE_FileData))]
        [InlineData(typeof(MP_FILE_FileSort))]
        [InlineData(typeof(MP_FILE_Files))]
        [InlineData(typeof(MP_FILE_MachineCode))]
        [InlineData(typeof(MP_FILE_SecrecyLeve))]
        [InlineData(typeof(MP_FILE_Sort))]
        [InlineData(typeof(MP_FILE_User))]
        [InlineData(typeof(VIEW_MP_FILE_Sort))]
        [InlineData(typeof(View_MP_FILE_FileData))]
        public void EveryRecordRoundTripsThroughBinaryFormatter(Type recordType)
        {
            object record = Activator.CreateInstance(recordType);
            PropertyInfo[] properties = recordType.GetProperties();
            // Guards against a record type with no public properties passing without checking
            // anything.
            Assert.NotEmpty(properties);
            foreach (PropertyInfo property in properties)
            {
                property.SetValue(record, SampleValue(property));
            }

            BinaryFormatter formatter = new BinaryFormatter();
            object restored;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, record);
                stream.Position = 0;
                restored = formatter.Deserialize(stream);
            }

            Assert.IsType(recordType, restored);
            foreach (PropertyInfo property in properties)
            {
                // Byte arrays are compared by their contents, so the 0 and 255 edge bytes must
                // come back unchanged.
                Assert.Equal(SampleValue(property), property.GetValue(restored));
            }
        }

        [Fact]
        public void NewUserIsActiveUntilSetFalse()
        {
            MP_FILE_User user = new MP_FILE_User();
            Assert.True(user.U_State);
            user.U_State = false;
            Assert.False(user.U_State);
        }
    }
}
