/*
 * Identity of this running copy of the program among other copies started beside it.
 */
using System;

namespace Velrorel.Alt1
{
    static class MultiProcess
    {
        /// <summary>
        /// Random, fixed for the life of the process.
        /// </summary>
        public static readonly string clientId = Guid.NewGuid().ToString("N");
    }
}
