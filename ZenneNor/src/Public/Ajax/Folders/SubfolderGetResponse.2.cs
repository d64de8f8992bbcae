/*
 * Holds the list reply from data as rows of untyped values, one inner array for each row.
 */
using System;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Folders
{
    public class SubfolderGetResponse : BaseResponse
    {
        [JsonName("data")]
        public Object[][] Data { get; set; }
    }
}
