/*
 * Turns a number into a six-character code: Crypt scrambles it in ten swap rounds driven by
 * RoundFunction, then each character takes five bits as an index into ALPHABET, lowest bits first.
 * GenerateCodeFromCoupon only reverses the character step, by index lookup, not Crypt.
 */
namespace GalraRo.Core.Security.Cryptography
{
    using System;
	using System.Text;

    public static class CouponCryptor
	{
		private const int BITCOUNT = 30;
		private const int BITMASK  = 32767;
		private const string ALPHABET = "ZAPYAG8FOLE2WVTCPY5ZH3NIUDBXSMQK7946";

        public static uint Crypt(uint number)
		{
			// BITCOUNT / 2 is 15, so r gets the low 15 bits and l everything above them.
			uint l = number >> BITCOUNT / 2;
			uint r = number & BITMASK;
			for (int i = 0; i < 10; i++ )
			{
				l ^= RoundFunction(r);
				uint q = l; l = r; r = q;
			}
			return l | (r << BITCOUNT / 2);
		}

        public static uint GenerateCodeFromCoupon(string coupon)
		{
			uint result = 0;
			for (int i = 0; i < 6; i++)
				result |= (uint)(ALPHABET.IndexOf(coupon[i]) << 5 * i);
			return result;
		}

        public static string GenerateCouponCode(uint number)
		{
			number = Crypt(number);
			StringBuilder couponCode = new StringBuilder();
			for (int i = 0; i < 6; i++)
			{
				couponCode.Append(ALPHABET[(int)number & 31]);
				number >>= 5;
			}

			return couponCode.ToString();
		}

        public static uint RoundFunction(uint number)
		{
			return (((number ^ 47894) + 25) << 1) & BITMASK;
		}
	}
}
