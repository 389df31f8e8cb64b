/*
 * Turns a phrase's field probabilities into a distribution over the sub-fields of the named
 * paragraph and stores it in SubFieldProbabilityDic, inserted from most to least likely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;

namespace Daldezo.ResumeParse.NewResumeParser.OldHelper
{
    public sealed class ResumeBuilderHelper
    {
        public static void GetParagraphFieldProbability(Phrase phrase, string paragraphName)
        {
            // A null phrase or a null FieldProbabilityDic leaves SubFieldProbabilityDic untouched.
            if (phrase == null) return;
            if (phrase.FieldProbabilityDic == null)
            {
                return;
            }
            phrase.SubFieldProbabilityDic = new Dictionary<string, double>();
            var subProbabily = new Dictionary<string, double>();
            var subTags = ParagraphFieldHelper.SubParagraphFieldListDic[paragraphName];
            var total = 0.0;
            foreach (var tag in subTags)
            {
                total += phrase.FieldProbabilityDic[tag];
            }
            // Scales each sub-tag by the total: probabilities 0.2 and 0.6 give 0.25 and 0.75.
            if (total > 0)
            {
                foreach (var tag in subTags)
                {
                    subProbabily.Add(tag, phrase.FieldProbabilityDic[tag] / total);
                }
            }
            else
            {
                // When every sub-tag has zero probability they share equally, e.g. four tags get
                // 0.25 each.
                foreach (var tag in subTags)
                {
                    subProbabily.Add(tag, 1.0 / subTags.Count());
                }
            }
            if (subProbabily.Count() > 0)
            {
                // Entries are added in descending order of probability.
                foreach (var pair in subProbabily.OrderByDescending(p => p.Value))
                {
                    phrase.SubFieldProbabilityDic.Add(pair.Key, pair.Value);
                }
            }
        }
    }
}
