/* Stand-in for the game's native library ZipUpdate (not the real one).
 * XBZG_UnCompress unpacks a resource package into a folder. The package format of this stand-in
 * is any archive libarchive reads (a plain zip or tar); entries keep their relative paths.
 * Returns the number of files written, or a negative value on failure. */
#include <archive.h>
#include <archive_entry.h>
#include <stdio.h>
#include <string.h>

int XBZG_UnCompress(const char *srcFile, const char *destDir)
{
    struct archive *in = archive_read_new();
    struct archive *out = archive_write_disk_new();
    struct archive_entry *entry;
    char path[4096];
    int files = 0, rc;
    archive_read_support_format_all(in);
    archive_read_support_filter_all(in);
    archive_write_disk_set_options(out, ARCHIVE_EXTRACT_TIME | ARCHIVE_EXTRACT_SECURE_NODOTDOT);
    if (archive_read_open_filename(in, srcFile, 10240) != ARCHIVE_OK) {
        archive_read_free(in);
        archive_write_free(out);
        return -1;
    }
    while ((rc = archive_read_next_header(in, &entry)) == ARCHIVE_OK) {
        snprintf(path, sizeof path, "%s/%s", destDir, archive_entry_pathname(entry));
        archive_entry_set_pathname(entry, path);
        if (archive_write_header(out, entry) != ARCHIVE_OK) { files = -2; break; }
        const void *buf; size_t size; la_int64_t offset;
        while (archive_read_data_block(in, &buf, &size, &offset) == ARCHIVE_OK)
            archive_write_data_block(out, buf, size, offset);
        archive_write_finish_entry(out);
        if (archive_entry_filetype(entry) == AE_IFREG) files++;
    }
    if (rc != ARCHIVE_EOF && files >= 0) files = -3;
    archive_read_free(in);
    archive_write_free(out);
    return files;
}
