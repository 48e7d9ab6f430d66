using System;
using System.Linq;
using System.Numerics;

namespace ConfiguratorXmlData
{
  public static class Extensions
  {
    /// <summary>
    /// Most significant bit comes first and the result is always 8 characters: 5 gives "00000101".
    /// </summary>
    public static string ConvertByteIntoBitString(this byte byteVal)
    {
      string res = Convert.ToString(byteVal, 2); // Число 2 является системой исчисления
      res = res.PadLeft(8, '0'); // Дополняем строку нулями до полного байта, если они отсутствуют
      
      return res;
    }

    public static string Reverse(this string s)
    {
      char[] charArray = s.ToCharArray();
      Array.Reverse(charArray);
      return new string(charArray);
    }

    // Преобразуем строку бит в байт (\ограниченное количество бит, указанное в length, начиная с запада и заканчивая\)
    // востоком, то есть если в length указано, что нам требуется считать 5 бит, то нам нужно преобразовать 5 крайних
    // правых бит в байт
    // Возвращаемое значение byte = константа
    public static byte ConvertBitStringIntoByteInBackOrder(this string bitString, int startIndex, int length)
    {
      if (startIndex < bitString.Length && startIndex + length <= bitString.Length)
      {
        byte result = 0;

        int i;
        int j;

        // The character at startIndex has weight 1, so bits are read least significant first:
        // "1010" from 0 with length 4 gives 1 + 4 = 5. Reversing ConvertByteIntoBitString output
        // gives this order.
        for (i = startIndex, j = 0; i < (startIndex + length); i++, j++)
        {
          if (bitString[i] == '1')
          {
            result += (byte)Math.Pow(2, j);
          }
        }

        return result;
      }
      else
        throw new Exception(); // Типа битовая строка имеет длину меньше, чем нам хотелось бы
    }




    
  }
}
