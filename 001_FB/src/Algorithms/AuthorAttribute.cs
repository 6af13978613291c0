/*
 * Marks code with an author name; the constructor ignores its argument.
 */
using System;

namespace Algorithms
{
    internal class AuthorAttribute : Attribute
    {
        public AuthorAttribute(string authorName)
        {
        }
    }
}
