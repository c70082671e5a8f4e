/*
 * Loads bitmaps and typefaces from the assembly's embedded resources and keeps recent ones in two
 * small caches keyed by the requested name. A request checks its cache first, then scans the
 * manifest for a resource name ending with the given name, decodes it with SkiaSharp and stores
 * the result. Failures are logged through Analytics and give null. ResourceCache keeps entries in
 * insertion order and drops the oldest once over capacity, and ClearCaches empties both caches and
 * forces a collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace DalsaRio
{
    public static class ResourceLoader
    {
        /// <summary>
        /// At most six bitmaps stay cached, so a seventh distinct name evicts the first one added.
        /// </summary>
        private static readonly ResourceCache<SKBitmap> bitmapCache = new ResourceCache<SKBitmap>(6);
        private static readonly ResourceCache<SKTypeface> typefaceCache = new ResourceCache<SKTypeface>(100);

        public static void ClearCaches()
        {
            bitmapCache.Clear();
            typefaceCache.Clear();
            // Clearing only drops the list's references without disposing the items, so the forced
            // collection is what lets their native memory go.
            GC.Collect();
        }

        private static Stream StreamFromEmbeddedResource(string resourceName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            foreach (var name in assembly.GetManifestResourceNames()) {
                // The suffix match ignores case, so a short id such as 'Shared.x.ttf' finds the
                // fully qualified manifest name; the first match in manifest order wins.
                if (name.EndsWith(resourceName, StringComparison.InvariantCultureIgnoreCase)) {
                    return assembly.GetManifestResourceStream(name);
                }
            }

            // With no match, the warning and the console list of every resource name help find a
            // misspelt id, and callers get null.
            Analytics.LogWarning($"couldn't find resource: {resourceName}");
            foreach (var name in assembly.GetManifestResourceNames()) {
                Console.WriteLine(">>> " + name);
            }

            return null;
        }

        public static SKBitmap BitmapFromEmbeddedResource(string resourceName)
        {
            try {
                var bitmap = bitmapCache.Get(resourceName);
                if (bitmap == null) {
                    using (var stream = StreamFromEmbeddedResource(resourceName)) {
                        bitmap = SKBitmap.Decode(stream);
                        // Put ignores a null bitmap, so a failed decode is not cached and is tried
                        // again on the next call.
                        bitmapCache.Put(resourceName, bitmap);
                    }
                }

                return bitmap;
            } catch (Exception e) {
                Analytics.LogException($"coudln't load bitmap: {resourceName}", e);
                return null;
            }
        }

        public static SKTypeface TypefaceFromEmbeddedResource(string resourceName)
        {
            try {
                var typeface = typefaceCache.Get(resourceName);
                if (typeface == null) {
                    var stream = StreamFromEmbeddedResource(resourceName);
                    // A missing resource leaves typeface null, which is returned without being
                    // cached or logged as an exception.
                    if (stream != null) {
                        typeface = SKTypeface.FromStream(stream);
                        typefaceCache.Put(resourceName, typeface);
                        Console.WriteLine($"loaded typeface {typeface}");
                    }
                }

                return typeface;
            } catch (Exception e) {
                Analytics.LogException($"coudln't load typeface: {resourceName}", e);
                return null;
            }
        }
    }

    /// <summary>
    /// Keeps name/item pairs in a list and finds them by linear scan, which stays short because the
    /// capacity is small.
    /// </summary>
    public class ResourceCache<T> where T : class
    {
        public int Capacity { get; set; }
        private readonly List<Tuple<string, T>> cache = new List<Tuple<string, T>>();

        public ResourceCache(int capacity)
        {
            this.Capacity = capacity;
        }

        public T Get(string resourceName)
        {
            foreach (var tuple in cache) {
                // String == compares ordinally and case-sensitively, unlike the resource lookup,
                // so 'a.png' and 'A.png' become two entries.
                if (tuple.Item1 == resourceName) return tuple.Item2;
            }

            // T is constrained to class, so this is null.
            return default(T);
        }

        public void Put(string resourceName, T item)
        {
            if (item != null) {
                foreach (var tuple in cache) {
                    // A name already present keeps its first item and the new one is dropped, so
                    // each name appears at most once.
                    if (tuple.Item1 == resourceName) return;
                }

                // Appends at the end and trims from the front; with capacity 6 the seventh
                // distinct Put removes the oldest, and Get never moves an entry forward.
                cache.Add(new Tuple<string, T>(resourceName, item));
                while (cache.Count > Capacity) cache.RemoveAt(0);
            }
        }

        public void Clear()
        {
            cache.Clear();
        }
    }
}
