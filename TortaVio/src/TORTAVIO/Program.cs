/*
 * Reads a configuration XML that names an input and an output XML path, rewrites the input
 * document in two passes, and saves the result. The first pass collects <tag name> children of
 * elements that carry an attachTo attribute into taglist and then replaces each @expression@ in
 * text and attribute values with the matching attachTo values joined by ':'. The second pass
 * expands elements that carry a foreach attribute into one clone per listed value. Both passes
 * share the static log and taglist, so taglist must be filled before any tag is replaced. Errors
 * write log.txt and throw, and Main catches them, adds its own line and stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace TORTAVIO
{
    class Program
    {
        /// <summary>
        /// Collects every message of the run; each error path and the successful end rewrite the
        /// whole list to log.txt.
        /// </summary>
        static List<string> log;
        /// <summary>
        /// Maps a tag name to the attachTo values of the elements that declared it; a HashSet, so
        /// an element declared twice under one tag counts once.
        /// </summary>
        static Dictionary<string, HashSet<string>> taglist;

        /// <summary>
        /// Only direct &lt;tag&gt; children of an element with attachTo are collected and then
        /// detached, so the tags never reach the output; recursion afterwards visits the remaining
        /// children, so nested attachTo elements are handled too.
        /// </summary>
        static void PreProcessNode(XmlNode node)
        {
            // Removal is deferred because ChildNodes is a live list that is being enumerated just
            // below.
            List<XmlNode> tagsToRemove = new List<XmlNode>();
            if (node.Attributes != null)
            {
                if (node.Attributes["attachTo"] != null)
                {
                    string attachTo = node.Attributes["attachTo"].Value;
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == "tag")
                        {
                            if (childNode.Attributes["name"] == null)
                            {
                                log.Add("ERROR: tags must have a 'name' attribute.");
                                System.IO.File.WriteAllLines("log.txt", log);
                                throw new Exception("Invalid tortavio xml file.");
                            }
                            if (!taglist.ContainsKey(childNode.Attributes["name"].Value))
                                taglist.Add(childNode.Attributes["name"].Value, new HashSet<string>());

                            // E.g. <unit attachTo="archer"><tag name="ranged"/></unit> gives
                            // taglist["ranged"] = {"archer"}.
                            taglist[childNode.Attributes["name"].Value].Add(attachTo);
                            tagsToRemove.Add(childNode);     // queue to remove the <tag> section after attachTo is processed
                        }

                    }
                }
            }

            foreach (XmlNode childNode in tagsToRemove)
                node.RemoveChild(childNode);

            foreach (XmlNode childNode in node.ChildNodes)
            {
                PreProcessNode(childNode);
            }
        }

        /// <summary>
        /// Evaluates a set expression over tag names; ˇ is union, ~ is except and ^ is
        /// intersection, and logexpression is only echoed in messages. The string is split at the
        /// first operator outside parentheses and the right side is evaluated whole, so there is no
        /// precedence and chains group to the right: with a={x,y}, b={y}, c={y}, "a~bˇc" means
        /// a~(bˇc) = {x}.
        /// </summary>
        private static HashSet<string> EvaluateExpression(string s, string logexpression)
        {
            if (!s.Contains('(') && !s.Contains(')') && !s.Contains('ˇ') && !s.Contains('~') && !s.Contains('^'))
            {
                // An unknown tag gets a fresh empty set; a known but empty tag only adds the
                // warning and falls through.
                if (!taglist.ContainsKey(s) || taglist[s].Count == 0)
                {
                    log.Add("WARNING: nothing has the tag @" + s + "@. This can produce invalid game xml.");
                    if (!taglist.ContainsKey(s))
                        return new HashSet<string>();
                }
                // This is the shared taglist set itself, which is why the operator branches copy
                // the left operand before mutating it.
                return taglist[s];
            }

            int pc = 0;     // parenthesis count
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(')
                    pc++;
                else if (s[i] == ')')
                {
                    pc--;
                    if (pc < 0)
                    {
                        log.Add("ERROR: invalid parenthesis ')' at " + logexpression);
                        System.IO.File.WriteAllLines("log.txt", log);
                        throw new Exception("Invalid tortavio xml file.");
                    }
                    // A ')' that closes the count to zero on the last character, with no top-level
                    // operator met before it, means the whole expression is wrapped, so the outer
                    // pair is stripped: "(aˇb)" becomes "aˇb". Unbalanced input not ending in ')',
                    // such as "(aˇb", meets no top-level operator and ends at the final error.
                    if (i == (s.Length - 1))
                    {
                        if (pc > 0)
                        {
                            log.Add("ERROR: missing parenthesis ')' at " + logexpression);
                            System.IO.File.WriteAllLines("log.txt", log);
                            throw new Exception("Invalid tortavio xml file.");
                        }
                        return EvaluateExpression(s.Substring(1, s.Length - 2), logexpression);
                    }
                }
                else if (pc == 0)
                {
                    if (s[i] == 'ˇ')    // union
                    {
                        HashSet<string> result = new HashSet<string>(EvaluateExpression(s.Substring(0, i), logexpression));
                        HashSet<string> right = EvaluateExpression(s.Substring(i + 1), logexpression);

                        result.UnionWith(right);
                        return result;
                    }
                    if (s[i] == '~')    // except
                    {
                        HashSet<string> result = new HashSet<string>(EvaluateExpression(s.Substring(0, i), logexpression));
                        HashSet<string> right = EvaluateExpression(s.Substring(i + 1), logexpression);

                        result.ExceptWith(right);
                        return result;
                    }
                    if (s[i] == '^')    // intersection
                    {
                        HashSet<string> result = new HashSet<string>(EvaluateExpression(s.Substring(0, i), logexpression));
                        HashSet<string> right = EvaluateExpression(s.Substring(i + 1), logexpression);

                        result.IntersectWith(right);
                        return result;
                    }
                }
            }
            // Reached when the scan ends with no top-level operator and no wrapping parentheses,
            // e.g. "(a" or "a)b" never arises here because a negative count throws first.
            log.Add("ERROR: this expression defies the laws of logic: " + logexpression + " To avoid such incidents in the future please stop allowing your computer access to the Necronomicon.");
            System.IO.File.WriteAllLines("log.txt", log);
            throw new Exception("Laws of logic have been proven useless.");
        }

       

        private static void ReplaceTags(XmlNode node)
        {
            if (node.Attributes != null)
            {
                foreach (XmlNode attr in node.Attributes)   // also process attributes
                    ReplaceTags(attr);
            }
            foreach (XmlNode childNode in node)
            {
                if (childNode.NodeType == XmlNodeType.Text)
                {
                    if (childNode.Value.Count(c => c == '@') % 2 != 0)
                    {
                        log.Add("ERROR: invalid tag at >" + childNode.Value + "<. Use @tag@.");
                        System.IO.File.WriteAllLines("log.txt", log);
                        throw new Exception("Invalid tortavio xml file.");
                    }

                    while (childNode.Value.Contains('@'))
                    {
                        // For "hp @a@ and @b@": before = "hp ", after = " and @b@", and the
                        // expression becomes "a"; the next pass handles @b@.
                        string before = childNode.Value.Substring(0, childNode.Value.IndexOf('@'));
                        string tagexpression = childNode.Value.Substring(childNode.Value.IndexOf('@') + 1);

                        string after = tagexpression.Substring(tagexpression.IndexOf('@') + 1);

                        tagexpression = tagexpression.Substring(0, tagexpression.IndexOf('@'));

                        // E.g. ranged = {archer, slinger} turns "@ranged@" into "archer:slinger",
                        // in the set's enumeration order.
                        var result = HashToColonDelimited(EvaluateExpression(tagexpression, tagexpression));
                        if (result == "")
                            log.Add("WARNING: nothing matches the expression @" + tagexpression + "@. This can produce invalid game xml.");

                        childNode.Value = before + result + after;
                    }
                }

                ReplaceTags(childNode);
            }
            return;
        }

        /// <summary>
        /// Builds ":a:b" and drops the first colon; an empty set yields "", which the caller warns
        /// about.
        /// </summary>
        private static string HashToColonDelimited(HashSet<string> hash)
        {
            string retVal = "";
            foreach (string s in hash)
                retVal += ":" + s;

            if (retVal == "")
                return retVal;

            return retVal.Substring(1);
        }

        /// <summary>
        /// Every direct child is replaced by its expansion, and all expansions are appended in the
        /// original order, so [A, B foreach="i=1:2"] becomes [A, B1, B2]. Recursion runs on the new
        /// children, so a foreach nested inside a clone is expanded after the outer variable has
        /// been substituted into it.
        /// </summary>
        private static void ReplaceForeach(XmlNode node)
        {
            List<XmlNode> nodesToRemove = new List<XmlNode>();
            List<XmlNode> additionalNodes = new List<XmlNode>();
            foreach (XmlNode childNode in node.ChildNodes)
            {
                nodesToRemove.Add(childNode);
                foreach (XmlNode child in EvaluateForeach(childNode))
                    additionalNodes.Add(child);
            }

            foreach (XmlNode childNode in nodesToRemove)
                node.RemoveChild(childNode);

            foreach (XmlNode childNode in additionalNodes)
                node.AppendChild(childNode);

            foreach (XmlNode childNode in node.ChildNodes)
                ReplaceForeach(childNode);
        }

        private static List<XmlNode> EvaluateForeach(XmlNode node)
        {
            List<XmlNode> nodes = new List<XmlNode>();
            nodes.Add(node);
            return EvaluateForeach(nodes);
        }
        /// <summary>
        /// A foreach value such as "i=1:2;j=x:y" is consumed one clause at a time: the first clause
        /// clones the node once per value, then the clones are fed back in for the remaining
        /// clauses. That gives the product (1,x), (1,y), (2,x), (2,y).
        /// </summary>
        private static List<XmlNode> EvaluateForeach(List<XmlNode> nodes)
        {
            List<XmlNode> retVal = new List<XmlNode>();
            foreach (XmlNode node in nodes)
            {
                if (node.Attributes != null)
                {
                    if (node.Attributes["foreach"] != null)
                    {
                        // Any failure while parsing the clause, such as a head with no '=', is
                        // reported as an invalid foreach.
                        try
                        {
                            string attr = node.Attributes["foreach"].Value;
                            string head = attr.Split(';')[0];
                            string variable = head.Split('=')[0];

                            // Values are split on ':', the same separator that tag replacement
                            // emits, so foreach="u=@ranged@" iterates over the tagged names.
                            var assignments = head.Split('=')[1].Split(':').ToList();
                            List<XmlNode> processedNodes = new List<XmlNode>();

                            foreach (var assignment in assignments)
                            {
                                XmlNode newNode = node.Clone();
                                // Substitution runs before the clause is removed, so later clauses
                                // in the same attribute can use $i$ from an earlier one.
                                Substitute(newNode, "$" + variable + "$", assignment);

                                if (attr.Split(';').Length == 1)
                                    newNode.Attributes.Remove(newNode.Attributes["foreach"]);
                                else
                                    newNode.Attributes["foreach"].Value = newNode.Attributes["foreach"].Value.Remove(0, head.Length + 1);

                                processedNodes.Add(newNode);
                            }

                            foreach (XmlNode newNode in EvaluateForeach(processedNodes))
                                retVal.Add(newNode);
                        }
                        catch (Exception e)
                        {
                            log.Add("ERROR: invalid foreach call at node >" + node.ToString() + "<.");
                            System.IO.File.WriteAllLines("log.txt", log);
                            throw new Exception("Invalid tortavio xml file.");
                        }
                    }
                    else
                        retVal.Add(node);
                }
                else
                    retVal.Add(node);
            }
            return retVal;
        }

        /// <summary>
        /// Replaces key in every text node below node, including the text of attributes at any
        /// depth.
        /// </summary>
        private static void Substitute(XmlNode node, string key, string value)
        {

            if (node.Attributes != null)
            {
                foreach (XmlNode attr in node.Attributes)   // also process attributes
                    Substitute(attr, key, value);
            }

            foreach (XmlNode childNode in node)
            {
                if (childNode.NodeType == XmlNodeType.Text)
                {
                    while (childNode.Value.Contains(key))
                    {
                        childNode.Value = childNode.Value.Replace(key, value);
                    }
                }
                Substitute(childNode, key, value);
            }
            return;
        }

        /// <summary>
        /// Steps run in a fixed order: load the config, read both paths, load the input, collect
        /// tags, replace tags, expand foreach, save. Every failure logs and returns without saving.
        /// </summary>
        static void Main(string[] args)
        {
            log = new List<string>();
            log.Add("Base directory: " + AppDomain.CurrentDomain.BaseDirectory);

            XmlDocument cfg;
            string path = "";
            if (args == null || args.Length == 0)
            {
                
                log.Add("No configuration file provided. Default configuration file >TORTAVIO.tagxcfg< will be used.");
                // Without an argument the default config is looked up next to the executable; a
                // given path is resolved against the current directory at launch.
                path = AppDomain.CurrentDomain.BaseDirectory + "TORTAVIO.tagxcfg";
            }
            else
            {
                path = args[0];
                log.Add("Loading configuration file >" + path + "<.");
            }
            if (System.IO.File.Exists(path))
            {
                try
                {
                    cfg = new XmlDocument();
                    cfg.Load(path);
                }
                catch (Exception e)
                {
                    log.Add("ERROR: could not load or parse configuration file >" + path + "<.");
                    System.IO.File.WriteAllLines("log.txt", log);
                    return;
                }
            }
            else
            {
                log.Add("ERROR: configuration file >" + path + "< does not exist.");
                System.IO.File.WriteAllLines("log.txt", log);
                return;
            }
            string input="";
            string output="";
            // SelectSingleNode returns null when no cfg element matches, and the resulting
            // exception is turned into the invalid-configuration message.
            try
            {
                // read config
                input = cfg.SelectSingleNode("//cfg[@key='input xml path']").Attributes["value"].Value;
                output = cfg.SelectSingleNode("//cfg[@key='output xml path']").Attributes["value"].Value;
            }
            catch (Exception e)
            {
                log.Add("ERROR: configuration file is invalid. Make sure 'input xml path' and 'output xml path' are defined.");
                System.IO.File.WriteAllLines("log.txt", log);
                return;
            }

            XmlDocument doc = new XmlDocument();

            // From here on, relative input and output paths and log.txt resolve against the
            // executable's folder; log.txt files written before this line go to the launch
            // directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                doc.Load(input);
            }
            catch (Exception e)
            {
                log.Add("Could not load xml from >" + input + "<: " + e.Message);
                System.IO.File.WriteAllLines("log.txt", log);
                return;
            }


            taglist = new Dictionary<string, HashSet<string>>();

            try
            {
                // All tags across the whole document are collected before any replacement, so an
                // expression may use a tag declared later in the file.
                PreProcessNode(doc);    // assign tags
                ReplaceTags(doc);       // substitute tags for objects
            }
            catch (Exception e)
            {
                // The specific cause is already in the log from the method that threw.
                log.Add("Exception occured while substituting tags.");
                System.IO.File.WriteAllLines("log.txt", log);
                return;
            }


            try
            {
                ReplaceForeach(doc);
            }
            catch (Exception e)
            {
                log.Add("Exception occured while evaluating foreaches.");
                System.IO.File.WriteAllLines("log.txt", log);
                return;
            }

            log.Add("Processing xml completed successfully.");
            try
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                doc.Save(output);
            }
            catch (Exception e)
            {

                log.Add("Could not save game xml.");
                System.IO.File.WriteAllLines("log.txt", log);
                return;
            }

            log.Add("Game xml saved.");
            System.IO.File.WriteAllLines("log.txt", log);
        }
    }
}
