using System;

namespace Pelnomex.Utils.LogClasses
{
    /// <summary>
    /// An error of the suite's own code, caught apart from other exceptions.
    /// </summary>
    public class PelnomexExceptionex : Exception
    {
    }
}
