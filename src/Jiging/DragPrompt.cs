/*
 * Holds the text and keyword options shown during a drag and turns them into two strings.
 * BuildPrompt gives the prompt followed by its keywords in square brackets, and BuildKeyWords
 * gives only the keys, separated by spaces.
 */
using Nanosoft.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.CadInterop.Objects.Primitives;
using System.Collections.Generic;
using System.Text;
using Nanosoft.Extensions;

namespace Galmeria.CadInterop.Jiging
{
    [PublicAPI]
    public sealed class DragPrompt
    {
        /// <summary>
        /// Uses an empty keyword array, so both build methods always have a list to walk.
        /// </summary>
        public DragPrompt([NotNull] string prompt)
        {
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));

            Prompt = prompt;
            KeyWords = new PromptKeyword[0];
        }
        
        /// <summary>
        /// The list is stored as given, not copied, so later changes the caller makes to it show up
        /// in built strings.
        /// </summary>
        public DragPrompt(
            [NotNull] string prompt, 
            [NotNull, ItemNotNull] IReadOnlyList<PromptKeyword> keyWords)
        {
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            Guard.ThrowIf.Argument.IsNull(keyWords, nameof(keyWords));

            Prompt = prompt;
            KeyWords = keyWords;
        }
        
        [NotNull]
        public string Prompt { get; }

        [NotNull, ItemNotNull]
        public IReadOnlyList<PromptKeyword> KeyWords { get; }
        
        [NotNull]
        internal string BuildPrompt()
        {
            // With no keywords the prompt is returned unchanged, with no empty brackets.
            if (KeyWords.IsEmpty())
                return Prompt;
            
            // Example: prompt "Pick point" with keywords (B, Base) and (U, Undo) gives "Pick
            // point[B Base/U Undo]"; the slash goes only between entries.
            var resultPromptBuilder = new StringBuilder(Prompt);
            resultPromptBuilder.Append("[");
            for (var i = 0; i < KeyWords.Count; i++)
            {
                if (i != 0)
                    resultPromptBuilder.Append("/");

                var keyword = KeyWords[i];
                resultPromptBuilder.Append($"{keyword.Key} {keyword.Description}");
            }
            resultPromptBuilder.Append("]");
            return resultPromptBuilder.ToString();
        }

        [NotNull]
        internal string BuildKeyWords()
        {
            // The capacity is only a starting size; the builder grows if the keys are longer.
            var resultKeyWordsBuilder = new StringBuilder(KeyWords.Count * 2);
            // For the same keywords this yields "B U"; with no keywords it yields an empty string.
            for (var i = 0; i < KeyWords.Count; i++)
            {
                if (i != 0)
                    resultKeyWordsBuilder.Append(" ");

                var keyword = KeyWords[i];
                resultKeyWordsBuilder.Append(keyword.Key);
            }

            return resultKeyWordsBuilder.ToString();
        }
    }
}
