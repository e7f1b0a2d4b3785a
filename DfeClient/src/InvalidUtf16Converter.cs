/*
 * Json converter for string properties that accepts any JSON token and turns it into text, writing
 * a console line for each value it reads. Strings that GetString cannot decode fall back to their
 * raw bytes. Writing emits the value as a JSON string, or as null when the value is null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text;

namespace DfeClient {
    public class InvalidUtf16Converter : JsonConverter<string?> {


        public override string? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions? options) {
            try {
                string? result = string.Empty;

                switch (reader.TokenType) {
                    case JsonTokenType.False:
                        Console.WriteLine("Read boolean: " + "false");
                        result = "false";
                        break;

                    case JsonTokenType.True:
                        Console.WriteLine("Read boolean: " + "true");
                        result = "true";
                        break;

                    case JsonTokenType.String:
                        string tempStr = reader.GetString()!;
                        Console.WriteLine("Read string: " + tempStr);
                        result = tempStr;
                        break;

                    // Every successful TryGet overwrites the result, so the last one that fits
                    // wins. 42 passes all five and ends as the decimal text 42, while 1e30 is
                    // outside decimal range and stays as the double text 1E+30. Formatting uses
                    // the current culture.
                    case JsonTokenType.Number:
                        if (reader.TryGetInt16(out var tempInt16)) {
                            Console.WriteLine($"Read integer: {tempInt16}");
                            result = tempInt16.ToString();
                        }
                        if (reader.TryGetInt32(out var tempInt32)) {
                            Console.WriteLine($"Read integer: {tempInt32}");
                            result = tempInt32.ToString();
                        }
                        if (reader.TryGetInt64(out long tempInt64)) {
                            Console.WriteLine($"Read integer: {tempInt64}");
                            result = tempInt64.ToString();
                        }
                        if (reader.TryGetDouble(out double tempDouble)) {
                            Console.WriteLine($"Read double: {tempDouble}");
                            result = tempDouble.ToString();
                        }
                        if (reader.TryGetDecimal(out decimal tempDecimal)) {
                            Console.WriteLine($"Read decimal: {tempDecimal}");
                            result = tempDecimal.ToString();
                        }
                        break;

                    case JsonTokenType.Null:
                        Console.WriteLine("Read null value");
                        result = null;
                        break;

                    // Objects and arrays are skipped whole, so the reader moves past them, and the
                    // property becomes an empty string.
                    default:
                        reader.Skip();
                        result = string.Empty;
                        break;
                }


                return result;
            }
            catch (InvalidOperationException) {
                ReadOnlySpan<byte> span = reader.ValueSpan;
                var sb = new StringBuilder(span.Length);

                foreach (byte b in span) {
                    sb.Append(Convert.ToChar(b));
                }
                return sb.ToString();
            }

        }

        public override void Write(Utf8JsonWriter writer, string? value, JsonSerializerOptions options) {
            writer.WriteStringValue(value);
        }
    }
}
