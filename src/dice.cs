/*
 * Produces unbiased dice rolls from a cryptographic generator and combines two d10 results into a
 * percentile. Main starts the application by running TableForm on a single-threaded apartment
 * thread.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;

public static class DiceMath {
    private static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();

    // Rejection sampling avoids bias from the modulo operator.
    public static int Roll(int sides) {
        if (sides < 1) throw new ArgumentOutOfRangeException("sides");
        byte[] buffer = new byte[4];
        uint value;
        unchecked {
            // This is the largest multiple of sides that is not above 2^32. For sides 6 it is
            // 4294967292, so only the top four values are redrawn; for 4 or 8 it is exactly 2^32
            // and nothing is rejected.
            ulong limit = ((ulong)uint.MaxValue + 1UL) / (uint)sides * (uint)sides;
            do {
                Rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
        }
        return (int)(value % (uint)sides) + 1;
    }

    // Returns 1-100. Rolling 0 and 0 is interpreted as 100, as in standard d10s.
    public static int Percentile(int tens, int units) {
        // Tens 30 and units 7 give 37. Units of 10 count as 0, so tens 0 with units 10 also
        // returns 100.
        int total = (tens + (units % 10));
        return total == 0 ? 100 : total;
    }
}

internal static class DiceTableProgram {
    [System.Runtime.InteropServices.DllImport("user32.dll")] private static extern bool SetProcessDPIAware();

    [STAThread]
    private static void Main() {
        // Any exception from the DPI call is swallowed so the form still opens.
        try { SetProcessDPIAware(); } catch { }
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new TableForm());
    }
}
