namespace GlobalStructs { }
